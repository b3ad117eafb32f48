/*
 * Carries a URL and an event date-time, both kept as strings.
 */
namespace Area.Autenticador.ViewModel
{
	public class DadosLoginViewModel
	{
		public string Url { get; set; }
		public string DataHoraEvento { get; set; }
	}
}
