using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhaTabelaFinalizada
    {
        /// <summary>
        /// Plain values only, with no navigation properties to load lazily. Every code here except
        /// the key Codigo is nullable.
        /// </summary>
        public int Codigo { get; set; }
        public int? CodigoGrupoEntidade { get; set; }
        public int? CodigoVeiculo { get; set; }
        public DateTime? DataExecucao { get; set; }
        public string IdentificadorLinha { get; set; }
        public string IdentificadorTabela { get; set; }
        public int? RegraOrigem { get; set; }
        public string Status { get; set; }
        public string IdentificadorMotorista { get; set; }
        public string Cancelado { get; set; }
        public double? ViagensPrevistas { get; set; }
        public double? ViagensRealizadas { get; set; }
        public int? StatusInt { get; set; }
        public int? CodigoLinha { get; set; }
        public string TerminalLinhaIdentificador { get; set; }
        public int? CodigoOperacao { get; set; }
    }
}
