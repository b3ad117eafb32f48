using System;

namespace InfraEstrutura.ActiveMQ
{
    /// <summary>
    /// Define a assinatura do delegate que chama os métodos armazenados no evento.
    /// </summary>
    public delegate void MQConsumerListener();

    /// <summary>
    /// Define a assinatura do delegate que chama os métodos armazenados no evento.
    /// </summary>
    public delegate object MQMessageListener(MensagemMQ message);

    /// <summary>
    /// Define a assinatura do delegate que chama os métodos armazenados no evento.
    /// </summary>
    public delegate void OnBroken(Object sender, Object e);
    
    /// <summary>
    /// Define a assinatura do delegate que chama os métodos armazenados no evento.
    /// </summary>
    public delegate void OnError(Object sender, Object e);

    /// <summary>
    /// Define a assinatura do delegate que chama os métodos armazenados no evento.
    /// </summary>
    public delegate void OnEstablished(Object sender, Object e);
}
