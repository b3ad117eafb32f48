/*
 * A vertical-table definition per company, with a description, a type code, and the Apagado and
 * PermiteFormas string flags.
 */
namespace Contexto.CadastroFormas.Entidades
{
    public class TabelasVerticaisEntidades
    {        
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public int CodigoTipo { get; set; }

        public string Apagado { get; set; }

        public int CodigoEmpresa { get; set; }

        public string PermiteFormas { get; set; }        
    }
}
