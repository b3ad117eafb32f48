using System;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Formato interno para trafegar informações do registro de Setor no RedisMQ
    /// </summary>
    public class TSetor
    {
        #region Propriedades

        /// <summary>
        /// Código sequencial
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Nome de identificação do setor associado
        /// </summary>
        public String Apelido { get; set; }

        /// <summary>
        /// Descrição para o setor associado
        /// </summary>
        public String Descricao { get; set; }

        /// <summary>
        /// Descrição do código do Tipo do setor
        /// </summary>
        public string Tipo { get; set; }
        /// <summary>
        /// Tipo do setor associado (sendo [ID-MACROSETOR, ID-PORTO, ID-ZONA, ID-TOLERANCIA])
        /// </summary>
        public int CodigoTipo { get; set; }

        /// <summary>
        /// Data de execução do setor
        /// </summary>
        public DateTime DataExecucao { get; set; }

        /// <summary>
        /// Data e hora de ativação do setor associado
        /// </summary>
        public DateTime DataHoraAtivacao { get; set; }

        /// <summary>
        /// Data e hora prevista para este setor
        /// </summary>
        public DateTime DataHoraPrevisto { get; set; }

        /// <summary>
        /// Macro setor que este setor está associado (MACROSETOR_NOME)
        /// </summary>
        public string MacroSetor { get; set; }

        /// <summary>
        /// Atividades para este setor comentadas por vírgula
        /// </summary>
        public String Controle { get; set; }

        /// <summary>
        /// Controles que é esperado os veículos estar quando chegar
        /// </summary>
        public string ControleEsperado { get; set; }

        /// <summary>
        /// Código da operação associada
        /// </summary>
        public int CodigoOperacao { get; set; }
        /// <summary>
        /// Company of the sector; copied into SetorEvento.CodigoEmpresa.
        /// </summary>
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Nome da operação associada
        /// </summary>
        public string Operacao { get; set; }

        /// <summary>
        /// Veículo associado
        /// </summary>
        public TVeiculo Veiculo { get; set; }

        /// <summary>
        /// Status do setor associado
        /// </summary>
        public TStatusSetor Status { get; set; }

        /// <summary>
        /// Identificador único
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// Chave Estrangeira
        /// </summary>
        public string ChaveEstrangeira { get; set; }

        /// <summary>
        /// Lista dos vinculos de turno do Setor
        /// </summary>
        public string Turno { get; set; }

        /// <summary>
        /// Status se tem regra de abertura automática caso esteja fora do periodico
        /// 0 - Fora da Agenda
        /// 1 - Aguardando
        /// </summary>
        public int StatusAbertura { get; set; }
        /// <summary>
        /// Cenario
        /// </summary>
        public bool PacMan { get; set; }
        /// <summary>
        /// Cenario
        /// </summary>
        public bool Ativo { get; set; } 
        /// <summary>
        /// Habilitado/Desabilitado Fechamento trechos
        /// </summary>
        public bool TrechoDesabilitado { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public TSetor() { }

        #endregion
    }
}
