namespace Contexto.Setores.Tipos
{
    /// <summary>
    /// Valor de SETORES_REALIZADOS.STATUS_ABERTURA. De 0 a 3 são os de Dominio.Setores
    /// TipoStatusAbertura (dentro da agenda, fora da agenda, não encontrado, aberto pelo motorista);
    /// 4 marca o setor realizado criado pela RD manual recebida do fornecedor.
    /// </summary>
    public enum StatusAberturaSetorRealizado
    {
        Manual_Recepção_Fornecedor = 4
    }
}
