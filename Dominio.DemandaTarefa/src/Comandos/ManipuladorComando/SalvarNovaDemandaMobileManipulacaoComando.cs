/*
 * Creates a Demanda from a mobile submission, together with its apontamentos and their photos,
 * unless a demanda with the submitted Guid already exists. ExecutarComando runs inside the generic
 * base handler, which the constructor configures with the Retorno transaction type and
 * Serializable isolation. It returns a RespostaComandoGenerico<Demanda> whose IsSucesso is true
 * only when a new demanda was added. GetGuid supplies a fresh Guid when the submission carries
 * none.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Transactions;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarNovaDemandaMobileManipulacaoComando : InfraEstrutura.Geral.CQRS.ManipuladorComandoGenerico<SalvarNovaDemandaMobileComando, ContextoDemandaTarefa>
    {

        /// <summary>
        /// Under Serializable isolation, the Guid lookup below and the insert that follows cannot
        /// interleave with a concurrent transaction changing the same rows.
        /// </summary>
        public SalvarNovaDemandaMobileManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto) : base(contexto, RepositorioTipoComandoTransacao.Retorno, IsolationLevel.Serializable)
        { }

        public override IRespostaComando ExecutarComando(SalvarNovaDemandaMobileComando comando)
        {
            // The apontamentos and their photos are loaded together with the demanda, so an
            // existing demanda is returned with its full graph.
            var demanda = Repositorio.CarregarPorEspecificacoes<Demanda>(RestEspeficicacao.CarregarDemandaPorGuid(comando.Demanda.Key),
                x => x.ApontamentoDemandas.Select(y => y.FotoDemandas)
                ).FirstOrDefault();

            if (demanda == null)
            {

                // Coordinates are stored as integers in millionths of a degree: a latitude of
                // -23.5505199 gives -23550519.9, which Convert.ToInt32 rounds to -23550520. A
                // Prioridade of 0 is stored as "BAIXA", and any other value uses its Descricao
                // text. QuantidadeApontamentos counts photos, not apontamentos: two apontamentos
                // with 3 and 1 photos give 4. Apontamentos and photos copy the demanda's service
                // type codes, and every photo is flagged for the report.
                demanda = new Demanda
                {
                    Guid = comando.Demanda.Key ?? GetGuid(Repositorio),
                    CodigoBairro = (int)comando.Demanda.IdBairro,
                    CodigoEmpresa = comando.CodigoEmpresa,
                    CodigoFiscal = 0,
                    CodigoMacroSetor = (int)comando.Demanda.IdMacroSetor,
                    CodigoRegiao = (int)comando.Demanda.IdRegiao,
                    CodigoResponsavel = comando.CodigoUsuario,
                    CodigoSetor = (int)comando.Demanda.IdSetor,
                    CodigoSubTipoServico = (int)comando.Demanda.IdSubTipoServico,
                    CodigoTipoServico = (int)comando.Demanda.IdTipoServico,
                    DataAbertura = comando.Demanda.DataHoraChamado,
                    DataFechamento = comando.Demanda.DataHoraExecucao,
                    EmailSolicitante = comando.EmailFiscal,
                    Endereco = comando.Demanda.Endereco,
                    Latitude = System.Convert.ToInt32(comando.Demanda.Latitude * 1000000),
                    Longitude = System.Convert.ToInt32(comando.Demanda.Longitude * 1000000),
                    NomeSolicitante = comando.NomeFiscal,
                    Prioridade = comando.Demanda.Prioridade == 0 ? "BAIXA" : comando.Demanda.Prioridade.Descricao(),
                    Origem = "F",
                    Status = StatusDemanda.Aberta,
                    NomeStatus = StatusDemanda.Aberta.Descricao(),
                    Observacao = comando.Demanda.Descricao,
                    TelefoneSolicitante = "",
                    QuantidadeApontamentos = comando.Demanda.Apontamentos != null ? comando.Demanda.Apontamentos.Sum(x => x.Fotos != null ? x.Fotos.Count : 0) : 0,

                    ApontamentoDemandas = comando.Demanda.Apontamentos != null ? comando.Demanda.Apontamentos.Select(x => new DemandaApontamento
                    {
                        Guid = x.Key,
                        CodigoSubTipoServico = (int)comando.Demanda.IdSubTipoServico,
                        CodigoTipoServico = (int)comando.Demanda.IdTipoServico,
                        Data = x.DataHora,
                        Latitude = System.Convert.ToInt32(x.Latitude * 1000000),
                        Longitude = System.Convert.ToInt32(x.Longitude * 1000000),
                        Medida = x.Medida,
                        CodigoMedida = System.Convert.ToInt32(x.IdMedida),
                        DescricaoMedida = x.DescricaoMedida,
                        Observacao = x.Observacao,
                        Status = StatusDemanda.Aberta,
                        NomeStatus = StatusDemanda.Aberta.Descricao(),
                        FotoDemandas = x.Fotos != null ? x.Fotos.Select(y => new DemandaApontamentoFoto
                        {
                            CodigoSubTipoServico = (int)comando.Demanda.IdSubTipoServico,
                            CodigoTipoServico = (int)comando.Demanda.IdTipoServico,
                            Data = y.DataHora,
                            Latitude = System.Convert.ToInt32(y.Latitude * 1000000),
                            Longitude = System.Convert.ToInt32(y.Longitude * 1000000),
                            Url = y.Url,
                            Relatorio = TiposLogicos.Sim,

                        }
                        ).ToList() : null
                    }).ToList() : null

                };

                // A missing Apontamentos or Fotos list leaves the matching collection null rather
                // than empty; this method makes no SaveChanges call of its own.
                Repositorio.Adicionar(demanda);
                return new RespostaComandoGenerico<Demanda>
                {
                    Resposta = demanda,
                    IsSucesso = true
                };
            }

            // An existing demanda is returned unchanged with IsSucesso false, so resubmitting the
            // same Guid adds nothing.
            return new RespostaComandoGenerico<Demanda>
            {
                Resposta = demanda,
                IsSucesso = false
            };
        }
        /// <summary>
        /// Draws a new Guid string and, while the repository already holds a demanda with that
        /// Guid, recurses to draw another; the result is a Guid that no stored demanda used at the
        /// time of the check.
        /// </summary>
        private string GetGuid(RepositorioComandoDominioGenerico<ContextoDemandaTarefa> repositorio)
        {
            var guid = System.Guid.NewGuid().ToString();
            var demandas = repositorio.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarDemandaPorGuid(guid))?.ToList();
            if (demandas != null && demandas.Any())
                guid = GetGuid(repositorio);
            return guid;
        }
    }
}
