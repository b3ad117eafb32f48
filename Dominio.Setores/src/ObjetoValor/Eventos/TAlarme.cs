using System;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Formato interno para trafegar informações de alarmes gerados pelo evento
    /// </summary>
    public class TAlarme
    {
        #region Propriedades

        /// <summary>
        /// Código sequencial de identificação do alarme gerado
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código do alarme do tipo evento / ocorrência / mensagem
        /// </summary>
        public int CodigoAlarmeEvento { get; set; }

        /// <summary>
        /// Código da operação que o veículo está
        /// </summary>
        public int CodigoOperacao { get; set; }

        /// <summary>
        /// Veículo que originou o resultado
        /// </summary>
        public int CodigoAVL { get; set; }

        /// <summary>
        /// Código do veículo que ocorreu o alarme
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        /// Cor do alarme
        /// </summary>
        public string Cor { get; set; }

        /// <summary>
        /// Data Hora da ocorrência do alarme
        /// </summary>
        public DateTime DataHora { get; set; }

        /// <summary>
        /// Descrição do alarme
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Identificador do equipamento através do qual foi criado o alarme
        /// </summary>
        public string Identificador { get; set; }

        /// <summary>
        /// Última localização do equipamento
        /// </summary>
        public int Latitude { get; set; }

        /// <summary>
        /// Dicionário de dados -> [Logradouro]
        /// </summary>
        public string Logradouro { get; set; }

        /// <summary>
        /// Última localização do equipamento
        /// </summary>
        public int Longitude { get; set; }

        /// <summary>
        /// Matricula Logada no Veiculo
        /// </summary>
        public string Motorista { get; set; }

        /// <summary>
        /// Nivel de visualizacao do alarme do alarme
        /// </summary>
        public int Nivel { get; set; }

        /// <summary>
        /// Plano que gerou este alarme
        /// </summary>
        public int Plano { get; set; }

        /// <summary>
        /// Prioridade do alarme
        /// </summary>
        public int Prioridade { get; set; }

        /// <summary>
        /// Se o alerta ficará piscando até que o usuário reconheça
        /// </summary>
        public bool Alerta { get; set; }

        /// <summary>
        /// Dicionário de dados -> [Ringar]
        /// </summary>
        public bool Ringar { get; set; }

        /// <summary>
        /// SCRIPT DE REGRAS
        /// </summary>
        public string Script { get; set; }

        /// <summary>
        /// Estado do Sinal GPS do equipamento
        /// </summary>
        public int SinalGPS { get; set; }

        /// <summary>
        /// Identificador do veículo
        /// </summary>
        public string Veiculo { get; set; }

        /// <summary>
        /// Última velocidade do veículo
        /// </summary>
        public string Velocidade { get; set; }

        /// <summary>
        /// Indica se o alarme NotificarRastros de Geral
        /// </summary>
        public bool NotificarRastGeral { get; set; }

        /// <summary>
        /// Indica se o alarme NotificarRastros de Setores
        /// </summary>
        public bool NotificarRastSetores { get; set; }

        /// <summary>
        /// Indica se o alarme NotificarRastros de Alarmes
        /// </summary>
        public bool NotificarRastAlarmes { get; set; }

        /// <summary>
        /// Código Setor Cumprimento - Utilizado para exibição do detalhamento de setores
        /// </summary>
        public int CodigoSetorCumprimento { get; set; }

        /// <summary>
        /// Tipo Atraso - Utilizado para exibição do detalhamento de setores
        /// </summary>
        public int TipoAtraso { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public TAlarme() { }

        #endregion
    }
}
