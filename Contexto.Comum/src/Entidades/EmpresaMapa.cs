/*
 * Plain record linking an empresa code to free-form Tipo and Chave strings.
 */
namespace Contexto.Comum.Entidades
{
    public class EmpresaMapa
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Tipo { get; set; }
        public string Chave { get; set; }
    }
}
