/*
 * Carries the outcome of an installer action for a device: success flag, message and installed
 * device code.
 */
namespace Dominio.Terminais.ObjetoValor
{
    public class EventoInstalador
    {
        public int CodigoDispositivo { get; set; }
        public string Mensagem { get; set; }
        public bool Sucesso { get; set; }
        public int CodigoDispositivoInstalado { get; set; }
    }
}
