// Part of the stand-in for the CyraVan line service: one dynamic information line of an alarm.
namespace ServicoLinhasCyraVan
{
    public class InformacaoAlarme
    {
        public int Codigo { get; set; }
        public string Informacao { get; set; }
    }
}
