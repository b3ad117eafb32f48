/*
 * Reference type with an integer category and a raw-byte icon, scoped to an empresa.
 */
namespace Contexto.Comum.Entidades
{
    public class ReferenciaTipo
    {
        public int Codigo { get; set; }
        public string Apagado { get; set; }
        public int Categoria { get; set; }
        public int CodigoEmpresa { get; set; }
        public byte[] Icone { get; set; }
        public string Descricao { get; set; }
    }
}
