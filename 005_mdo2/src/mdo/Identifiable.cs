
namespace veldania.med.mdo
{
/// <summary>
/// Container object for an Identifier.
/// </summary>
/// <remarks>
/// <p>
/// A class that provides a getter and setter for a string Id.
/// This is meant to be a member of other objects that are
/// Identified by some specific ID.
/// </p>
/// <p>
/// This implementation is a simple string id.
/// </p>
/// </remarks>
	public class Identifiable : IIdentifiable
	{
		/// <summary>
		/// Protected so subclasses can set it directly. The setter stores any value unchanged, null
		/// included.
		/// </summary>
		protected string id;


		public string Id
      {
          get
          {
              return id;
          }
          set
          {
              id = value;
          }
      }
	}
}
