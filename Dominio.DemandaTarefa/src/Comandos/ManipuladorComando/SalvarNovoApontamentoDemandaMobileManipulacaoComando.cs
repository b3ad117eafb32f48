/*
 * Records one mobile apontamento against an existing Demanda and moves that demanda to the status
 * the device reported, unless an apontamento with the submitted Guid already exists. Before that
 * check, it loads the Empresa and asks IComumConsultaServicoDados to reverse-geocode the
 * apontamento's coordinates into an address. The new apontamento and the updated demanda are both
 * handed to the repository of the generic base handler, which the constructor configures for a
 * serializable transaction.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using Dominio.Comum.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using Newtonsoft.Json.Linq;
using System;
using System.Transactions;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura.Geral.CQRS;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;


namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarNovoApontamentoDemandaMobileManipulacaoComando : ManipuladorComandoGenerico<SalvarNovoApontamentoDemandaMobileComando, ContextoDemandaTarefa>
    {
        private readonly IComumConsultaServicoDados _servicoComum;
        public SalvarNovoApontamentoDemandaMobileManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto, IComumConsultaServicoDados servicoComum)
            : base(contexto, RepositorioTipoComandoTransacao.Retorno, IsolationLevel.Serializable)
        {
            _servicoComum = servicoComum;
        }

        public override IRespostaComando ExecutarComando(SalvarNovoApontamentoDemandaMobileComando comando)
        {
      
            var apontamentoDemandaMobile = comando.apontamentoDemanda;
            var apontamentoDemanda = Repositorio.CarregarPorEspecificacoes<DemandaApontamento>(RestEspeficicacao.CarregarApontamentoDemandaPorGuid(apontamentoDemandaMobile.Key),
                x => x.FotoDemandas);

            
            var empresa = Repositorio.CarregarPorCodigo<Empresa>(apontamentoDemandaMobile.CodigoEmpresa);
            // Missing coordinates are sent as 0 through GetValueOrDefault, and a null service
            // result leaves the address null instead of throwing.
            var enderecoProspectado = _servicoComum.ConsultaRevGeo(apontamentoDemandaMobile.Latitude.GetValueOrDefault(), apontamentoDemandaMobile.Longitude.GetValueOrDefault())?.ToString();


            var app = apontamentoDemanda.FirstOrDefault();
            if (app == null)
            {
                // The parent is looked up by IdDemanda alone. The status text is stored as
                // received, while Status is parsed from that same text by GetEnumFromString.
                var demandaApontamento = Repositorio.CarregarPorCodigo<Demanda>((int)apontamentoDemandaMobile.IdDemanda);
                demandaApontamento.NomeStatus = apontamentoDemandaMobile.Status;
                demandaApontamento.Status = apontamentoDemandaMobile.Status.GetEnumFromString<StatusDemanda>();
                // Only a Concluida status sets the closing date, using the apontamento's own
                // timestamp.
                if (demandaApontamento.Status == StatusDemanda.Concluida)
                    demandaApontamento.DataFechamento = apontamentoDemandaMobile.DataHora;
                if (apontamentoDemandaMobile.Fotos != null)
                    demandaApontamento.QuantidadeApontamentos = demandaApontamento.QuantidadeApontamentos + apontamentoDemandaMobile.Fotos.Count;
                // NomeStatus comes from the parsed enum's Descricao rather than from the raw text.
                // Medida is rounded to three decimals, so 12.34567 becomes 12.346, and a null
                // coordinate converts to 0. EnderecoProspectado is Sim only when geocoding
                // produced a non-empty address.
                var demanda = new DemandaApontamento()
                {
                    CodigoDemanda = (int)apontamentoDemandaMobile.IdDemanda,
                    Data = apontamentoDemandaMobile.DataHora,
                    NomeStatus = demandaApontamento.Status.Descricao(),
                    Status = demandaApontamento.Status,
                    Observacao = apontamentoDemandaMobile.Observacao,
                    CodigoFiscal = apontamentoDemandaMobile.CodigoFiscal,
                    Guid = apontamentoDemandaMobile.Key,
                    Latitude = System.Convert.ToInt32(apontamentoDemandaMobile.Latitude * 1000000),
                    Longitude = System.Convert.ToInt32(apontamentoDemandaMobile.Longitude * 1000000),
                    CodigoMedida = (int)apontamentoDemandaMobile.IdMedida,
                    Medida = Math.Round(apontamentoDemandaMobile.Medida, 3),
                    DescricaoMedida = apontamentoDemandaMobile.DescricaoMedida,
                    Endereco = enderecoProspectado,
                    EnderecoProspectado = string.IsNullOrEmpty(enderecoProspectado) ? TiposLogicos.Nao : TiposLogicos.Sim,
                    Demanda = demandaApontamento,
                    FotoDemandas = apontamentoDemandaMobile.Fotos != null ? apontamentoDemandaMobile.Fotos.Select(y => new DemandaApontamentoFoto
                    {
                        Data = y.DataHora,
                        Latitude = System.Convert.ToInt32(y.Latitude * 1000000),
                        Longitude = System.Convert.ToInt32(y.Longitude * 1000000),
                        Url = y.Url,
                        Relatorio = TiposLogicos.Sim
                    }
                    ).ToList() : null
                };

                // The new apontamento is added and its demanda is passed to Atualizar; no
                // SaveChanges call is made in this method.
                Repositorio.Adicionar(demanda);
                Repositorio.Atualizar(demandaApontamento);
                return new RespostaComandoGenerico<DemandaApontamento>
                {
                    Resposta = demanda,
                    IsSucesso = true
                };
            }

            // An existing apontamento with this Guid is returned with IsSucesso false, and the
            // demanda is left unchanged.
            return new RespostaComandoGenerico<DemandaApontamento>
            {
                Resposta = app,
                IsSucesso = false
            };
        }
    }
}
