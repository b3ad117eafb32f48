using InfraEstrutura.ObjetoValor;

namespace InfraEstrutura.Gcm
{
    /// <summary>
    /// Contrato das mensagens que vão para o dispositivo Android
    /// </summary>
    public interface IMensagemGcm
    {
        /// <summary>
        /// Atributo que indica lista de dispositivos que receberão as mensagens
        /// </summary>
        string[] registrationId { get; set; }

        /// <summary>
        /// Atributo que indica o guid
        /// </summary>
        string Guid { get; set; }

        /// <summary>
        /// Método que retorna o conteudo das msg, transforna objetos json em string
        /// </summary>
        string GetConteudo();

        /// <summary>
        /// Key has no summary of its own and is set alongside registrationId and Guid.
        /// </summary>
        string Key { get; set; }
    }
}
