using System;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Formato interno para trafegar informações de alarmes gerados pelo evento
    /// 
    /// Foi adicionado alguns campos que estão separados informações de roteirizacao e carga para facilitar a visualizacao das informacoes no front, 
    /// porem caso seja para alterar o conteúdo dos campos de informações dinâmicas esta alteracao poderá ser feita na monitoração
    /// 
    /// </summary>
    public class TAvisoNovosAlarmes
    {
        #region Propriedades

        /// <summary>
        /// Codigo de identificação do Alarme Veiculo
        /// </summary>
        public int CodigoAlarmeVeiculo { get; set; }

        /// <summary>
        /// Codigo do Alarme
        /// </summary>
        public int CodigoAlarmeEvento { get; set; }

        /// <summary>
        /// Código do Veículo que originou o resultado
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        /// Código do dispositivo de origem do pacote
        /// </summary>
        public int CodigoDispositivo { get; set; }

        /// <summary>
        /// Codigo da Empresa 
        /// </summary>
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Código da operação que o veículo está
        /// </summary>
        public int CodigoOperacao { get; set; }

        /// <summary>
        /// Última localização do equipamento
        /// </summary>
        public int Latitude { get; set; }

        /// <summary>
        /// Última localização do equipamento
        /// </summary>
        public int Longitude { get; set; }

        /// <summary>
        /// Data hora de atualização da informação de alarmes
        /// Com pulso
        /// </summary>
        public DateTime DataHora { get; set; }

        /// <summary>
        /// Data original sem o pulso
        /// </summary>
        public DateTime DataHora_Original { get; set; }

        /// <summary>
        /// Última velocidade do dispositivo
        /// </summary>
        public int Velocidade { get; set; }

        /// <summary>
        /// Último endereço do dispositivo
        /// </summary>
        public string Logradouro { get; set; }

        /// <summary>
        /// Se o status está como:
        /// Alarmes Novos - Novos, Tratados
        /// Alarmes Finalizados - Respondidos
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Nível de acesso do usuário que originou o pacote
        /// </summary>
        public int NivelAcesso { get; set; }

        /// <summary>
        /// Prioridade do alarme
        /// </summary>
        public int Prioridade { get; set; }

        /// <summary>
        /// Caso verdadeiro IMPLICA que o alarme gerou um tratamento de PAC-Man no momento
        /// da geração do alarme, com isso o módulo está com a obrigação de atualizar a
        /// nova versão do PAC-Man após a finalização do tratamento do alarme
        /// </summary>
        public int CodigoinconformidadePacMan { get; set; }

        /// <summary>
        /// Último numero da ordem de serviço conectada ao dispositivo
        /// </summary>
        public string CodigoOS { get; set; }

        /// <summary>
        /// Tipo de atraso: 0 - No Prazo | 1 - Atrasado
        /// </summary>
        public int TipoAtraso { get; set; }

        #endregion

        #region Campos utilizados para monitoração

        /// <summary>
        /// Identificador do veículo vinculado ao dispositivo
        /// </summary>
        public string Identificador { get; set; }

        /// <summary>
        /// Placa do veículo
        /// </summary>
        public string Placa { get; set; }

        /// <summary>
        /// Descrição do alarme
        /// </summary>
        public string DescricaoAlarme { get; set; }

        /// <summary>
        /// Descrição do operador que realizou a ultima alteração
        /// </summary>
        public string DescricaOperador { get; set; }

        /// <summary>
        /// Descrição da operação
        /// </summary>
        public string Operacao { get; set; }

        /// <summary>
        /// Observações inseridas no momento do tratamento
        /// </summary>
        public string Observacao { get; set; }

        /// <summary>
        /// Caso verdadeiro o tratamento do alarme implica na ACRESCENTAR 60 PONTOS 
        /// para o motorista em questão na verificação de rotas perdidas
        /// </summary>
        public string NotificarRastVeiculos { get; set; }

        /// <summary>
        /// Lista de informações complementares para serem exibidas
        /// de forma dinâmica
        /// </summary>
        public string[] Informacoes_Dinamicas { get; set; }

        /// <summary>
        /// Caso verdadeiro implica que a alteração do alarme deve refletir diretamente no
        /// setor associado a eventual operação
        /// </summary>
        public string NotificarRastSetores { get; set; }

        /// <summary>
        /// Motorista autenticado no dispositivo
        /// </summary>
        public string Motorista { get; set; }

        /// <summary>
        /// Ultimo registro informado do hodometro (se existir sensor)
        /// </summary>
        public int Hodometro { get; set; }

        /// <summary>
        /// Ultimo registro informado do horimetro (se existir sensor)
        /// </summary>
        public int Horimetro { get; set; }

        /// <summary>
        /// Caso verdadeiro IMPLICA que o registro que gerou o alarme é proveniente de registro
        /// tipo gerenciamento de linhas e que o registro em questão foi gerado pelo motorista e
        /// ou alarme em questão, com isso não necessita de interação pelo client AVL
        /// </summary>
        public int CodigoLinha { get; set; }

        /// <summary>
        /// Tipo da informação que gerou originalmente o alarme
        /// Pacote / HTTP / JobRoteirizacao / PeriodicoG / Registro
        /// 
        /// TIPOREGRAORIGEM
        /// </summary>
        public int RegraOrigem { get; set; }

        /// <summary>
        /// Codigo sequencial de identificação do registro na tabela de registro terminal
        /// </summary>
        public int CodigoRegistroTerminal { get; set; }

        /// <summary>
        /// Codigo sequencial de identificação do registro na tabela de registro terminal ocorrência
        /// </summary>
        public int CodigoRegistroTerminalOcorrencia { get; set; }

        /// <summary>
        /// Informações adicionais do alarme que por regras de negócio só estão parametrizados
        /// para serem exibidos via exportação excel
        /// </summary>
        public string[] Adicionais { get; set; }

        /// <summary>
        /// Identificadores de eventos
        /// </summary>
        public string IdentificadorEvento { get; set; }
        /// <summary>
        /// Kept apart from IdentificadorEvento; both are free strings with no format set by this
        /// type.
        /// </summary>
        public string IdentificadorEventoConcatenado { get; set; }

        /// <summary>
        /// Campo para realizar o balanceamento quando for utilizar a tabela temporária
        /// </summary>
        public int SincronizadorEvento { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public TAvisoNovosAlarmes() { }

        #endregion
    }
}
