/*
 * Plain data record pairing a Linha and Servico with a Descricao text.
 */
namespace SinoticoTerminais.Entidades
{
	public class EventosServico
	{
		public string Linha { get; set; }
		public string Servico { get; set; }
		public string Descricao { get; set; }
	}
}
