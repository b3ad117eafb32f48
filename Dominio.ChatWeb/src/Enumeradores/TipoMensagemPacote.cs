namespace Dominio.ChatWeb.Enumeradores
{
    /// <summary>
    /// There is no zero member, so a default value of 0 matches none of these.
    /// </summary>
    public enum TipoMensagemPacote
    {
        MensagemEnviada = 1,
        AbrirConversa = 2,
        MensagemLidaRecebida = 3,
        EnviarVariasMensagens = 4,
        Reconetar = 5,
        AtualizarGuid = 6,
        AtualizarRedisUltimaMensagemMotorista = 7,
        AtualizarRedisUltimaMensagemGrupo = 8,

    }
}
