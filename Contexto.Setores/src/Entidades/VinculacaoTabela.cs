using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Vínculo entre uma tabela vertical pai e uma filha (VINCULACOES_TABELAS).
    /// </summary>
    [Serializable]
    public class VinculacaoTabela
    {
        public int Codigo { get; set; }
        public int CodigoTabelaPai { get; set; }
        public int CodigoTabelaFilho { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
    }
}
