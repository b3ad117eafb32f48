using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.Eventos;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.Rest.GCM;
using Dominio.DemandaTarefa.Replicacao;
using Dominio.DemandaTarefa.Resultados;
using Dominio.DemandaTarefa.Resultados.Relatorios;
using Dominio.DemandaTarefa.Services.Rateio;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Servico.SignalR.Conexoes;
using InfraEstrutura.Geral.Servico.SignalR.Eventos;
using InfraEstrutura.MetodosExtencao;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    /// <summary>
    /// Classe que manipula as ações do comando de alteração do dado de apoio do fiscol
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AlteracaoDadoApoioFiscalManipuladorComando : ManipuladorComandoGenerico<AlteracaoDadoApoioFiscalComando, ContextoDemandaTarefa>
    {
        /// <summary>
        /// Construtor da classe padrão tendo em vista o context que utilizará e o tipo de comando de begin transaction que utilizará
        /// </summary>
        /// <param name="contexto">Interface que informa o tipo desse context</param>
        public AlteracaoDadoApoioFiscalManipuladorComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.PrimeiroComandoManterTransacao, System.Transactions.IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Executa o comando tendo em vista uma classe do tipo. 
        /// </summary>
        public override IRespostaComando ExecutarComando(AlteracaoDadoApoioFiscalComando comando)
        {
            // Each entry is handled on its own: one inspector's record is created or updated and,
            // when changed, a push is sent to that inspector.
            foreach (FiscalDadoApoioHash fiscalDadoApoioHashAtual in comando.lista)
            {
                bool doPost = false;

                // Verifica se existem uma entidade para ser atualizada.
                // Se não existir, cria o registro e empilha para ser gravado no próximo lote de envio de atualizações de hash de dado de apoio.
                IEnumerable<FiscolAppLastModified> fiscolLmEncontrados = Repositorio.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarLastModifiedDadoApoioPorHash(fiscalDadoApoioHashAtual.CodigoFiscal, TiposInformacoesModificadas.DadoApoio)).ToList();

                var lstLM = fiscolLmEncontrados.ToList();
                // ToList never returns null, so in practice only the empty case takes this branch.
                if ((lstLM == null || lstLM.Count == 0) || fiscolLmEncontrados == null)
                {
                    FiscolAppLastModified lastModified = new FiscolAppLastModified()
                    {
                        CodigoUsuario = fiscalDadoApoioHashAtual.CodigoFiscal,
                        Hash = fiscalDadoApoioHashAtual.Hash,
                        DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10))
                    };

                    Repositorio.Adicionar(lastModified);
                    doPost = true;
                }
                else if (fiscolLmEncontrados != null)
                {
                    // With matching rows present, only the first is compared and updated.
                    var fiscolLm = fiscolLmEncontrados.First();

                    // Evita gravação desneccesária.
                    if (!fiscolLm.Hash.Equals(fiscalDadoApoioHashAtual.Hash))
                    {
                        fiscolLm.DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10));
                        fiscolLm.Hash = fiscalDadoApoioHashAtual.Hash;
                        Repositorio.Atualizar(fiscolLm);
                        doPost = true;
                    }
                }

                if (doPost)
                {
                    // The push goes out before any SaveChanges in this method, so the app may be
                    // notified before the new hash is committed by the base class.
                    GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.DadosApoio.Descricao()), fiscalDadoApoioHashAtual.CodigoFiscal, TiposAtualizacoesFiscolApp.DadosApoio.Descricao());
                }
            }

            // Always reports success, even when no entry changed.
            return new RespostaComandoGenerico<string>() { IsSucesso = true, Mensagem = "OK", Resposta = "Nenhum procedimento a executar a partir daqui!" };
        }
    }
}
