/*
 * Row of an id-pair table, where fs_id and ar_id form the key.
 */
namespace Talvano.Webshop.Client.Library.Fox.V1.DB.Models
{
	public class IdPair
	{
		public string fs_id { get; set; }
		public string ar_id { get; set; }
		public string hash { get; set; }
	}
}
