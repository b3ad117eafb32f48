using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class FinalizadoDia
    {
        public int Codigo { get; set; }
        public DateTime? DataExecucao { get; set; }
        public string Cancelado { get; set; }
        public string IdentificadorLinha { get; set; }
        public string IdentificadorTabela { get; set; }
        public string NomeMotorista { get; set; }
        public int? CodigoVeiculo { get; set; }
        public string IdentificadorVeiculo { get; set; }
        public string IdentificadorMotorista { get; set; }
        public int? CodigoGrupoEntidade { get; set; }
        public string DescricaoTerminal { get; set; }
        /// <summary>
        /// The T- and LT-prefixed groups each hold a line code, identifier, description and
        /// validity end. All are nullable, so either group may be empty.
        /// </summary>
        public int? TCodigoLinha { get; set; }
        public string TIdentificadorLinha { get; set; }
        public string TDescricaoLinha { get; set; }
        public DateTime? TVigenciaAte { get; set; }
        public int? LTCodigoLinha { get; set; }
        public string LTIdentificadorLinha { get; set; }
        public string LTDescricaoLinha { get; set; }
        public DateTime? LTVigenciaAte { get; set; }
        public int? CodigoOperacao { get; set; }
        public int? CodigoEmpresa { get; set; }
    }
}
