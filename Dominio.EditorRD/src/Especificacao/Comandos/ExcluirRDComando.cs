/*
 * Names the manual sector record to delete and the user asking for it; unlike the other commands
 * here, it carries no user name.
 */
using InfraEstrutura.Geral;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class ExcluirRDComando : Comando
    {
        public int CodigoUsuario { get; set; }

        public int CodigoSetorManual { get; set; }

        public ExcluirRDComando(int codigoSetorManual, int codigoUsuario)
        {
            CodigoUsuario = codigoUsuario;
            CodigoSetorManual = codigoSetorManual;
        }
    }
}
