
/*
 * Pairs the inherited string id with a plain read-write name, giving a minimal named-identifier
 * base that types such as Author extend.
 */
namespace veldania.med.mdo
{
/// <summary>
/// Container object for an Identifier.
/// </summary>
	public abstract class AbstractNamedIdentifiable : Identifiable,   INamedIdentifiable
	{
		protected string name;

#region properties

		public string Name
      {
          get
          {
              return name;
          }
          set
          {
              name = value;
          }
      }
#endregion
	}
}
