/*
 * Saves a company's two vehicle-stopped time settings on its UsuarioConfiguracao row. The handler
 * loads the row through the company specification and overwrites both times when the row exists.
 * Otherwise it inserts a new row with those times plus fixed defaults for the other settings. The
 * saved row is returned in a successful generic response.
 */
using System.Linq;
using System.Transactions;
using Contexto.SetoresShape.DB;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Comandos;
using Dominio.SetoresShape.Especificacao;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.AcessoDados;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.SetoresShape.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class TempoVeiculoParadoManipulacaoComando : ManipuladorComandoGenerico<TempoVeiculoParadoComando, ContextoSetoresShape>
    {
        /// <summary>
        /// Passes RepositorioTipoComandoTransacao.Sim and Serializable isolation to the base
        /// handler, and the lookup and the write in ExecutarComando run under them.
        /// </summary>
        public TempoVeiculoParadoManipulacaoComando(IContextoComandoDominio<ContextoSetoresShape> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(TempoVeiculoParadoComando comando)
        {
            // FirstOrDefault gives null when the company has no row, which sends control to the
            // insert. If several rows match, only the first is changed.
            var conf = Repositorio.CarregarPorEspecificacoes(
                SetoresShapeEspecificacao.CarregarConfiguracaoEmpresa(comando.CodigoEmpresa)
                ).FirstOrDefault();

            if (conf != null)
            {
                conf.TempoVeiculoParadoAcima = comando.TempoParadoAcima;
                conf.TempoVeiculoParadoApartir = comando.TempoParadoApartir;
                Repositorio.Atualizar<UsuarioConfiguracao>(conf);
            }
            else
            {
                // Only the stop times come from the command. The location tool flag starts as "F"
                // and both last-position bounds start at 0.
                conf = Repositorio.Adicionar(new UsuarioConfiguracao()
                {
                    CodigoEmpresa = comando.CodigoEmpresa,
                    TempoVeiculoParadoAcima = comando.TempoParadoAcima,
                    TempoVeiculoParadoApartir = comando.TempoParadoApartir,
                    FerramentaVisivelLocalizacao = "F",
                    UltimasPosicoesVisiveisAte = 0,
                    UltimasPosicoesVisiveisDe = 0,
                });
            }

            // IsSucesso is true on both paths. Resposta holds either the loaded entity or whatever
            // Adicionar returned.
            return new RespostaComandoGenerico<UsuarioConfiguracao>()
            {
                IsSucesso = true,
                Resposta = conf
            };
        }
    }
}
