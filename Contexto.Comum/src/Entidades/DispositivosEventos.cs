/*
 * Plain data holder for one device event record. It has integer keys, an address and a position,
 * and string fields. Yes/no settings such as DispararAlarme, Apagado and Inativo are held as
 * strings, not bools.
 */
namespace Contexto.Comum.Entidades
{
    public class DispositivosEventos
    {
        public int Codigo { get; set; }
        public int CodigoTipoDispositivo { get; set; }
        public int Endereco { get; set; }
        public string Descricao { get; set; }
        public int Posicao { get; set; }
        public string DispararAlarme { get; set; }
        public string Apagado { get; set; }
        public string Inativo { get; set; }
        public string Identificador { get; set; }
        public string EventoConcatenado { get; set; }
        /// <summary>
        /// The four VisivelPlanoViagem strings are separate values. Nothing in the class ties them
        /// to each other or to TipoEvento.
        /// </summary>
        public string VisivelPlanoViagemEventos { get; set; }
        public string VisivelPlanoViagemPC { get; set; }
        public string VisivelPlanoViagemRTS { get; set; }
        public string VisivelPlanoViagemCES { get; set; }
        public string InstanciaExecucao { get; set; }
        public string TipoEvento { get; set; }
        public string MostrarVelocidadeAlarme { get; set; }
    }
}
