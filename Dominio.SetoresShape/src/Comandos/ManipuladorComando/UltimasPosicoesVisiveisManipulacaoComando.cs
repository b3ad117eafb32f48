/*
 * Saves a company's last-positions visibility bounds on its UsuarioConfiguracao row, using the
 * same find-then-update-or-insert steps as the stopped-time handler. An existing row gets only the
 * De and Ate counts. A new row also takes the two metragem values from the command and receives
 * default stop times and "F" for the location tool. The saved row is returned with IsSucesso set.
 */
using System;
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
    public class UltimasPosicoesVisiveisManipulacaoComando : ManipuladorComandoGenerico<UltimasPosicoesVisiveisComando, ContextoSetoresShape>
    {
        public UltimasPosicoesVisiveisManipulacaoComando(IContextoComandoDominio<ContextoSetoresShape> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }

        public override IRespostaComando ExecutarComando(UltimasPosicoesVisiveisComando comando)
        {
            var conf = Repositorio.CarregarPorEspecificacoes(
                SetoresShapeEspecificacao.CarregarConfiguracaoEmpresa(comando.CodigoEmpresa)
                ).FirstOrDefault();

            // On this path TipoMetragemDe and TipoMetragemAte from the command are not written;
            // they reach storage only when a row is created.
            if (conf != null)
            {
                conf.UltimasPosicoesVisiveisAte = comando.VisiveisAte;
                conf.UltimasPosicoesVisiveisDe = comando.VisiveisDe;
                Repositorio.Atualizar<UsuarioConfiguracao>(conf);
            }
            else
            {
                conf = Repositorio.Adicionar(new UsuarioConfiguracao()
                {
                    CodigoEmpresa = comando.CodigoEmpresa,
                    UltimasPosicoesVisiveisAte = comando.VisiveisAte,
                    UltimasPosicoesVisiveisDe = comando.VisiveisDe,
                    UltimasPosicoesMatragemAte = comando.TipoMetragemAte,
                    UltimasPosicoesMatragemDe = comando.TipoMetragemDe,
                    TempoVeiculoParadoAcima = default(DateTime) + TimeSpan.FromMinutes(10),
                    TempoVeiculoParadoApartir = default(DateTime) + TimeSpan.FromMinutes(30),
                    FerramentaVisivelLocalizacao = "F",
                });
            }

            return new RespostaComandoGenerico<UsuarioConfiguracao>()
            {
                IsSucesso = true,
                Resposta = conf
            };
        }
    }
}
