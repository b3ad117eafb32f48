/*
 * Per-user notice settings keyed by CodigoUsuario: a Cor… and an AvisoSonoro… string for each of
 * the AlertaCritico, Alerta and Chat kinds, plus a lone CorChatEmUso string.
 */
namespace Contexto.ChatWeb.Entidades
{
    public class ConfiguracoesAvisos
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public string CorAlertaCritico { get; set; }
        public string AvisoSonoroAlertaCritico { get; set; }
        public string CorAlerta { get; set; }
        public string AvisoSonoroAlerta { get; set; }
        public string CorChat { get; set; }
        public string AvisoSonoroChat { get; set; }
        public string CorChatEmUso { get; set; }

    }
}
