/*
 * Driver row shape with flags kept as strings. CodigoOperacao is nullable, so the row may carry no
 * operation.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class MotoristaTabVert
    {
        public int Codigo { get; set; }
        public string Cracha { get; set; }
        public string Apagado { get; set; }
        public string Status { get; set; }
        public string Nome { get; set; }
        public string Minerado { get; set; }
        public string Matricula { get; set; }
        public string Rfid { get; set; }
        public int? CodigoOperacao { get; set; }
    }
}
