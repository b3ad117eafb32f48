/*
 * Client type with a description, a company code, optional point and font colours as nullable
 * ints, and an icon kept as raw bytes.
 */
namespace Contexto.VeiculosGenerico.Entidades
{
    public class ClienteTipo
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        public int? CorPonto { get; set; }
        public int? CorFonte { get; set; }
        public byte[] Icone { get; set; }
    }
}
