/*
 * Holds an OAuth 2.0 token response; the lower snake case names mirror that standard's fields, and
 * expires_in counts seconds.
 */
namespace Dominio.EditorRD.ObjetoValor
{
    public class ResultadoAutenticacao
    {
        public string access_token { get; set; }

        public int expires_in { get; set; }

        public string token_type { get; set; }

        public string scope { get; set; }
    }
}
