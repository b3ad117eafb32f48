using Area.Veiculos.Helpers;
using Contexto.Comum.Entidades;
using Contexto.Veiculos.Entidades;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Linq;
using System.Web;
using Veiculo = Contexto.Veiculos.Entidades.Veiculo;

namespace Area.Veiculos.Models
{
    /// <summary>
    /// Classe de transferência de informações de Veículos
    /// </summary>
    public class VeiculosModel
    {
        #region Construtor

        /// <summary>
        /// Construtor da classe VeiculosModel
        /// </summary>
        public VeiculosModel() { }

        /// <summary>
        /// Construtor da classe VeiculosModel que recebe uma VeiculoLinha
        /// </summary>
        /// <param name="veiculo"></param>
        public VeiculosModel(VeiculoLinha veiculo)
        {
            // Treated alarms are not known from a grid row, so the count always starts at zero.
            AlarmesPendentes = veiculo.AlarmesPendentes;
            AlarmesTratados = 0;
            Codigo = veiculo.CodigoVeiculo;
            // A vehicle with no last packet gets DateTime.MinValue, which the timestamp property
            // then turns into a large negative number.
            DataHora = veiculo.DataHoraUltimoPacote.HasValue ? veiculo.DataHoraUltimoPacote.Value : DateTime.MinValue;
            Descricao = veiculo.Descricao;
            Identificador = veiculo.Identificador;
            // The identifier is trimmed and URL-encoded so it can be sent as a route or query
            // parameter.
            IdentificadorParametro = HttpUtility.UrlEncode(veiculo.Identificador.Trim());
            Placa = veiculo.Placa;
            Tipo = veiculo.CodigoTipo;
            DataHoraUltimaAtualizacao = veiculo.DataHoraUltimoPacote.HasValue ? veiculo.DataHoraUltimoPacote.Value : DateTime.MinValue;
            // Ignition stays "Desconhecido" with code "0" unless the unit is connected ("T"); only
            // then is the raw status read.
            StatusIgnicao = "Desconhecido";
            Ignicao = "0";
            Conectado = veiculo.Conectado.Equals("T") ? "Conectado" : "Desconectado";
            if (veiculo.Conectado.Equals("T"))
            {
                StatusIgnicao = "Desligada";
                // Any status other than "L" is shown as off; Ignicao keeps the raw code.
                if (veiculo.StatusIgnicao.Equals("L"))
                {
                    StatusIgnicao = "Ligada";
                }

                Ignicao = veiculo.StatusIgnicao;
            }
            Avl = veiculo.Conectado;

            this.Operacao = veiculo.DescricaoOperacao;

            CodigoOperacao = veiculo.Codigo;
            NumeroSerie = veiculo.NumeroSerie;
            PeriodicoUltimaPosicao = veiculo.PeriodicoUltimaPosicao;

            LatitudePeriodico = 0;
            LongitudePeriodico = 0;

            // Coordinates are stored as integers scaled by one million, e.g. -23550520 becomes
            // -23.55052; without both values the position stays 0,0.
            if (veiculo.PeriodicoUltimaPosicao.Latitude.HasValue && veiculo.PeriodicoUltimaPosicao.Longitude.HasValue)
            {
                LatitudePeriodico = veiculo.PeriodicoUltimaPosicao.Latitude.Value / 1000000.0;
                LongitudePeriodico = veiculo.PeriodicoUltimaPosicao.Longitude.Value / 1000000.0;
            }
            // A vehicle without a current line gets an empty string instead of null.
            IdentificadorLinha = veiculo.DescricaoLinhaAtual ?? string.Empty;
            CodigoLinhaAtual = veiculo.CodigoLinhaAtual;
            Visivel = true;

            InfoOperacao = veiculo.InfoOperacao;

            CodigoEmpresa = veiculo.CodigoEmpresa;
        }

        /// <summary>
        /// Construtor da classe VeiculosModel que recebe como parâmetro um Veiculo da entidade Veiculos
        /// </summary>
        /// <param name="veiculo"></param>
        public VeiculosModel(Veiculo veiculo)
        {
            if (veiculo.VeiculosAlarmes != null)
            {
                // "P" counts as pending; "F", "I" and "A" count as treated; other statuses are in
                // neither count.
                AlarmesPendentes = veiculo.VeiculosAlarmes.Where<VeiculoAlarme>(i => i.Status.Equals("P")).Count();
                AlarmesTratados = veiculo.VeiculosAlarmes.Where<VeiculoAlarme>(i => i.Status.Equals("F") || i.Status.Equals("I") || i.Status.Equals("A")).Count();
            }
            else
            {
                AlarmesPendentes = 0;
                AlarmesTratados = 0;
            }
            Codigo = veiculo.Codigo;
            Identificador = veiculo.Identificador;
            // This overload needs a live HttpContext and does not trim the identifier, unlike the
            // grid-row constructor.
            IdentificadorParametro = HttpContext.Current.Server.UrlEncode(veiculo.Identificador);
            Tipo = veiculo.CodigoTipo;
        }

        #endregion Construtor

        #region Propriedades

        /// <summary>
        /// Atributo que contém o Código da última linha do veículo
        /// </summary>
        public int CodigoLinhaAtual { get; set; }

        /// <summary>
        /// Atributo que contém o nome da última linha do veículo
        /// </summary>
        public string IdentificadorLinha { get; set; }

        /// <summary>
        /// Atributo que contém as informações de operação do veículo
        /// </summary>
        public int CodigoOperacao { get; set; }

        /// <summary>
        /// Atributo que armazena o código do veículo
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Atributo que contém a quantidade de alarmes do veículo
        /// </summary>
        public int AlarmesPendentes { get; set; }

        /// <summary>
        /// Atributo que contém a quantidade de alarmes do veículo
        /// </summary>
        public int AlarmesTratados { get; set; }

        /// <summary>
        /// Atributo que armazena o identificador do veículo
        /// </summary>
        public string Identificador { get; set; }

        /// <summary>
        /// Atributo que armazena o identificador para enviar por parâmetro
        /// </summary>
        public string IdentificadorParametro { get; set; }

        /// <summary>
        /// Atributo que armazena a descrição do veículo
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Atributo que armazena a placa do veículo
        /// </summary>
        public string Placa { get; set; }

        /// <summary>
        /// Atributo que armazena o número de série do veículo
        /// </summary>
        public string NumeroSerie { get; set; }

        /// <summary>
        /// Atributo que armazena o tipo da operação
        /// </summary>
        public string Operacao { get; set; }

        /// <summary>
        /// Atributo que armazena a informação se está conectado ou não
        /// </summary>
        public string Avl { get; set; }

        /// <summary>
        /// Atributo que armazena a igintação ligada ou desligada
        /// </summary>
        public string Ignicao { get; set; }

        /// <summary>
        /// Atributo que armazena a data/hora da grid do veículo
        /// </summary>
        public DateTime DataHora { get; set; }

        /// <summary>
        /// Método que recebe data/hora de última atualização
        /// </summary>
        public string DataHoraDisplay
        {
            get
            {
                return this.DataHoraUltimaAtualizacao.ToString();
            }
        }

        /// <summary>
        /// Método que recebe data/hora de última atualização
        /// </summary>
        public double DataHoraTimeStamp
        {
            get
            {
                // Milliseconds since the Unix epoch, for the client. The subtraction ignores Kind,
                // so the value is only UTC if the stored time is UTC.
                return (this.DataHoraUltimaAtualizacao - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            }
        }

        /// <summary>
        /// Atributo que armazena a velocidade
        /// </summary>
        public int Velocidade { get; set; }

        /// <summary>
        /// Atributo que armazena o tipo de veículo
        /// </summary>
        public int Tipo { get; set; }

        /// <summary>
        /// Atributo que armazena a última atualização do veículo (Utilizado para o REAL TIME - SIGNALR)
        /// </summary>
        public DateTime DataHoraUltimaAtualizacao { get; set; }

        /// <summary>
        /// Atributo que armazena o status da ignição (Utilizado para filtro do SIGNALR - REAL TIME)
        /// </summary>
        public string StatusIgnicao { get; set; }

        /// <summary>
        /// Atributo que armazena o status da conexão - T - (Conectado) e F - (Desconectado) (Utilizado para filtro do SIGNALR - REAL TIME)
        /// </summary>
        public string Conectado { get; set; }

        /// <summary>
        /// Atributo que armazena a última posição enviada no pacote periódico
        /// </summary>
        public VeiculoUltimaPosicao PeriodicoUltimaPosicao { get; set; }
        /// <summary>
        /// Atributo que armazena a latitude do pacote periódico
        /// </summary>
        public Double LatitudePeriodico { get; set; }

        /// <summary>
        /// Atributo que armazena a Longitude do pacote periódico
        /// </summary>
        public Double LongitudePeriodico { get; set; }

        /// <summary>
        /// Atributo que armazena a visibilidade do veículo (Mostra ou não no grid
        /// </summary>
        public bool Visivel { get; set; }

        /// <summary>
        /// Atributo que armazena informações se o veículo tem alguma operação em execução
        /// </summary>
        public LinhaTabelaAtualInfo InfoOperacao { get; set; }

        /// <summary>
        /// Atributo que armazena o código da empresa do veículo (USADO PARA FILTROS QUE COMPARE COM OS VEÍCULOS VISÍVEIS DO USUÁRIO)
        /// </summary>
        public int CodigoEmpresa { get; set; }

        #endregion Propriedades
    }
}
