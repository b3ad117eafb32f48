/*
 * Requests recovery of the original RD keyed by a realized sector code, unlike
 * RecuperarRdOriginalComando, which is keyed by a manual sector code.
 */
using InfraEstrutura.Geral;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class RecuperarRdOriginalAutomaticaComando : Comando
    {
        public int CodigoSetorRealizado { get; set; }

        public int CodigoUsuario { get; set; }

        public string NomeUsuario { get; set; }

        public RecuperarRdOriginalAutomaticaComando(int codigoSetorRealizado, int codigoUsuario, string nomeUsuario)
        {
            CodigoUsuario = codigoUsuario;
            CodigoSetorRealizado = codigoSetorRealizado;
            NomeUsuario = nomeUsuario;
        }
    }
}
