/*
 * Serves the current user's line/table/journey rows and available vehicles as models, and accepts
 * vehicle-swap requests for a journey. The public reads go through the query service with the
 * membership user's code, are sorted by a private helper and mapped to models; the list, single-id
 * and filter variants all start from that full sorted list. A swap request is first checked
 * locally for a past date, then validated by the command service, and only after a successful
 * validation executed, with the outcome turned into a message string. When the service returns
 * nothing, these reads return null rather than an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Security;
using Area.Operacao.Models;
using AutoMapper;
using Aplicacao.Geral;
using Contexto.Operacao.Entidades;
using Dominio.GestaoFrota.Contratos.Aplicacao;
using Dominio.GestaoFrota.Enumeradores;
using InfraEstrutura.Acesso;
using Dominio.GestaoFrota.ObjetoValor;

namespace Area.Operacao.Controllers.Api
{
    // Area.Operacao.Mapper (um namespace) esconderia AutoMapper.Mapper aqui dentro.
    using Mapper = AutoMapper.Mapper;
    public class JornadaController : ApiController
    {
        #region [ Fields ]
        /// <summary>
        /// Command service used to validate and then perform vehicle swaps; the query service below
        /// supplies every read.
        /// </summary>
        private readonly IGestaoFrotaComandoServico _comando;
        private readonly IGestaoFrotaConsultaServico _consulta;

        /// <summary>
        /// Evaluated on every access; yields null when the current membership user is not a
        /// UsuarioMembership.
        /// </summary>
        public UsuarioMembership Usuario { get { return Membership.GetUser() as UsuarioMembership; } }
        #endregion

        #region [ Constructors ]
        public JornadaController(IGestaoFrotaConsultaServico consulta, IGestaoFrotaComandoServico comando)
        {
            _consulta = consulta;
            _comando = comando;

            // Registers AutoMapper maps from the entity types to the models this controller
            // returns.
            Mapper.CreateMap<LinhaTabelaJornadaTrocaVeiculo, JornadaModel>();
            Mapper.CreateMap<Veiculo, VeiculoModel>();
        }
        #endregion

        /// <summary>
        /// Maps all rows, then sets each model's CodigoVeiculo to the vehicle its row has for the
        /// current weekday, matching model and row by Codigo; -1 marks a row with no vehicle that
        /// day.
        /// </summary>
        public IEnumerable<JornadaModel> Get()
        {
            IEnumerable<LinhaTabelaJornadaTrocaVeiculo> linhasTabela = GetLinhaTabelaJornada();
            if (linhasTabela != null && linhasTabela.Count() > 0)
            {
                IEnumerable<JornadaModel> lista = linhasTabela.MapearListaPara<JornadaModel>();
                int codigoVeiculo = -1;
                foreach (LinhaTabelaJornadaTrocaVeiculo item in linhasTabela)
                {
                    codigoVeiculo = VeiculoDia(item);
                    lista.ToList().ForEach(x => { if (x.Codigo == item.Codigo) x.CodigoVeiculo = codigoVeiculo; });
                }
                return lista.ToArray();
            }
            return null;
        }

        /// <summary>
        /// An id of zero or less skips the filter, so the first row of the sorted list is returned;
        /// a positive id with no matching Codigo yields null.
        /// </summary>
        public JornadaModel Get(int id)
        {
            IEnumerable<LinhaTabelaJornadaTrocaVeiculo> linhasTabela = GetLinhaTabelaJornada();
            if (linhasTabela != null && linhasTabela.Count() > 0)
            {
                linhasTabela = id > 0 ? linhasTabela.Where(l => l.Codigo == id) : linhasTabela;
                if (linhasTabela.Count() > 0) return linhasTabela.MapearListaPara<JornadaModel>().FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Filters the mapped models by a case-sensitive substring of Descricao; the result is
        /// returned as a query, not materialized.
        /// </summary>
        public IEnumerable<JornadaModel> Get(string filtro)
        {
            IEnumerable<LinhaTabelaJornadaTrocaVeiculo> linhasTabela = GetLinhaTabelaJornada();
            if (linhasTabela != null && linhasTabela.Count() > 0)
            {
                IEnumerable<JornadaModel> lista = linhasTabela.MapearListaPara<JornadaModel>();
                lista = lista.Where(l => l.Descricao.Contains(filtro));
                return lista;
            }
            return null;
        }

        /// <summary>
        /// Answers with a message string describing a validation failure, a swap failure or success
        /// rather than an HTTP error status.
        /// </summary>
        public string Post([FromBody]JornadaModel jornada)
        {
            return ValidaTroca(jornada);
        }

        public void Put(int id, [FromBody]Veiculo veiculo)
        {
            var idVeiculo = id;
        }

        public void Delete(int id)
        {
        }

        #region Métodos Privados

        /// <summary>
        /// Obtém uma determinada linha da tabela da jornada
        /// </summary>
        /// <param name="codigo">Código da linha da tabela da jornada</param>
        private LinhaTabelaJornadaTrocaVeiculo GetLinhaTabelaJornada(int codigo)
        {
            return _consulta.CarregarLinhaTabela(Usuario.CodigoUsuario, codigo);
        }

        private IEnumerable<LinhaTabelaJornadaTrocaVeiculo> GetLinhaTabelaJornada()
        {
            // Sorts by line, then table, then journey identifier, with the description as the last
            // tie-breaker; a null result from the service is passed through.
            IEnumerable<LinhaTabelaJornadaTrocaVeiculo> lista = _consulta.CarregarLinhasTabelasComVeiculos(Usuario.CodigoUsuario);
            if (lista != null) lista = lista.OrderBy(ltj => ltj.IdentificadorLinha).ThenBy(ltj => ltj.IdentificadorTabela).ThenBy(ltj => ltj.IdentificadorJornada).ThenBy(ltj => ltj.DescricaoLinha);
            return lista;
        }

        /// <summary>
        /// Valida os dados de entrada da troca de veículo pela jornada
        /// </summary>
        /// <param name="jornada">Modelo da jornada informada</param>
        private string ValidaTroca(JornadaModel jornada)
        {
            string mensagem = string.Empty;
            // A past date stops here and the local validation message is returned without calling
            // the command service.
            if (JornadaValida(jornada, out mensagem))
            {
                LinhaTabelaAlterarVeiculoComando comando = new LinhaTabelaAlterarVeiculoComando();
                comando.CodigoLinhaTabelaJornada = jornada.Codigo;
                comando.CodigoUsuario = Usuario.CodigoUsuario;
                comando.CodigoVeiculo = jornada.CodigoVeiculo;
                // Truncates to midnight of the execution day, e.g. 14:30 on a given day becomes
                // 00:00 on that same day.
                comando.DataHoraExecucao = jornada.DataExecucao.Subtract(jornada.DataExecucao.TimeOfDay);

                RespostaValidacaoTrocaVeiculo resposta = _comando.ValidaTrocaDeVeiculo(comando);
                // The validation message is kept unless validation succeeds, in which case it is
                // replaced by the outcome of the swap.
                mensagem = resposta.Mensagem;
                if (resposta.Resposta == TipoRespostaTrocaVeiculo.Sucesso)
                {
                    // Executes the command returned by the validation, not the one built above.
                    RespostaComandoTrocaVeiculo resultado = _comando.TrocarVeiculoPorLinhaTabela(resposta.Comando);
                    if (!resultado.Erro) mensagem = App_GlobalResources.GestaoFrotaGeral.TrocaEfetuadaComSucesso;
                    else mensagem = "Não foi possível efetuar a troca do veículo!";
                }
            }
            return mensagem;
        }

        private bool JornadaValida(JornadaModel jornada, out string mensagem)
        {
            bool retorno = true;
            mensagem = string.Empty;
            string msg = "{0} está com o formato incorreto! (ex.: {1:dd/MM/yyyy})";

            // Compares dates only, so today is accepted at any hour and only earlier days are
            // rejected.
            if (jornada.DataExecucao.Date < DateTime.Now.Date)
            {
                msg = App_GlobalResources.GestaoFrotaGeral.valida_data_menor_data_atual;
                // The resource format string receives the execution-date label and the
                // current-date label as its two arguments.
                mensagem = string.Format(msg, App_GlobalResources.GestaoFrotaGeral.data_execucao, App_GlobalResources.GestaoFrotaGeral.data_atual);
                retorno = false;
            }

            return retorno;
        }

        private int VeiculoDia(LinhaTabelaJornadaTrocaVeiculo j)
        {
            int codigoVeiculo = -1;
            // Picks the row's vehicle for the server's current weekday; e.g. on a Wednesday
            // VeiculoQuarta is read, and -1 is returned if that day has no vehicle.
            switch (DateTime.Now.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    codigoVeiculo = j.VeiculoSegunda != null ? j.VeiculoSegunda.Codigo : codigoVeiculo;
                    break;
                case DayOfWeek.Tuesday:
                    codigoVeiculo = j.VeiculoTerca != null ? j.VeiculoTerca.Codigo : codigoVeiculo;
                    break;
                case DayOfWeek.Wednesday:
                    codigoVeiculo = j.VeiculoQuarta != null ? j.VeiculoQuarta.Codigo : codigoVeiculo;
                    break;
                case DayOfWeek.Thursday:
                    codigoVeiculo = j.VeiculoQuinta != null ? j.VeiculoQuinta.Codigo : codigoVeiculo;
                    break;
                case DayOfWeek.Friday:
                    codigoVeiculo = j.VeiculoSexta != null ? j.VeiculoSexta.Codigo : codigoVeiculo;
                    break;
                case DayOfWeek.Saturday:
                    codigoVeiculo = j.VeiculoSabado != null ? j.VeiculoSabado.Codigo : codigoVeiculo;
                    break;
                case DayOfWeek.Sunday:
                    codigoVeiculo = j.VeiculoDomingo != null ? j.VeiculoDomingo.Codigo : codigoVeiculo;
                    break;
                default:
                    codigoVeiculo = -1;
                    break;
            }
            return codigoVeiculo;
        }

        #endregion

        #region [ Métodos - Veículo ]

        [System.Web.Http.HttpGet]
        public VeiculoModel[] GetVeiculo()
        {
            IEnumerable<Veiculo> veiculos = GetVeiculos();
            if (veiculos != null && veiculos.Count() > 0)
                return veiculos.MapearListaPara<VeiculoModel>().ToArray();
            return null;
        }

        [System.Web.Http.HttpGet]
        public VeiculoModel GetVeiculo(int id)
        {
            IEnumerable<Veiculo> veiculos = GetVeiculos();
            if (veiculos != null && veiculos.Count() > 0)
            {
                // As with the journey rows, an id of zero or less returns the first vehicle in
                // identifier order, and an unmatched positive id gives null.
                veiculos = id > 0 ? veiculos.Where(x => x.Codigo == id) : veiculos;
                if (veiculos.Count() > 0) return veiculos.MapearListaPara<VeiculoModel>().FirstOrDefault();
            }
            return null;
        }

        [System.Web.Http.HttpGet]
        public VeiculoModel[] GetVeiculo(string identificador)
        {
            IEnumerable<Veiculo> veiculos = GetVeiculos();
            if (veiculos != null && veiculos.Count() > 0)
            {
                // Case-insensitive substring match on Identificador; a null or empty identificador
                // returns every available vehicle.
                if (!string.IsNullOrEmpty(identificador)) veiculos = veiculos.Where(x => x.Identificador.ToLower().Contains(identificador.ToLower()));
                return veiculos.MapearListaPara<VeiculoModel>().ToArray();
            }
            return null;
        }

        private IEnumerable<Veiculo> GetVeiculos()
        {
            IEnumerable<Veiculo> veiculos = null;

            // Only vehicles the query service reports as available for the current user, ordered
            // by Identificador, which fixes which vehicle an id of zero returns.
            veiculos = _consulta.CarregarVeiculosDisponiveis(Usuario.CodigoUsuario);
            if (veiculos != null) veiculos = veiculos.OrderBy(x => x.Identificador);
            return veiculos;
        }
        #endregion
    }
}
