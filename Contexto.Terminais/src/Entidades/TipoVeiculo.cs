/*
 * Vehicle type per company, with a description, a string deleted flag, icon image bytes and a
 * navigation to its Empresa.
 */
namespace Contexto.Terminais.Entidades
{
    public class TipoVeiculo
    {
        public int Codigo { get; set; }

        public int CodigoEmpresa { get; set; }

        public string Apagado { get; set; }

        public string Descricao { get; set; }

        public byte[] Icone { get; set; }

        public Empresa Empresa { get; set; }
    }
}
