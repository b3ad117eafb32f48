/*
 * Driver record with code, badge, name, registration and RFID. Apagado, Status and Minerado are
 * kept as plain strings.
 */
namespace Dominio.Operacao.ObjetoValor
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
    }
}
