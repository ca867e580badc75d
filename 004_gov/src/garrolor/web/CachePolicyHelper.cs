using System.Web;

namespace veldania.med.garrolor.web {
	public class CachePolicyHelper {

		public static void setupNoCachePolicy(HttpResponse response) {
			response.CacheControl = "no-cache";
			response.AddHeader("Pragma", "no-cache");
			response.Expires = -1;
		}
	}
}
