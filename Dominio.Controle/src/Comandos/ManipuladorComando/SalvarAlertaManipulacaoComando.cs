/*
 * Creates or edits an alert depending on comando.Alerta.Codigo. In both cases it publishes the
 * alert's company code as JSON on the AssistenteOpAlertasMsg queue and returns the saved entity.
 * An edit copies three fields onto the stored row. An insert builds a fresh row marked as not
 * deleted and stamped with the current local time.
 */
using System;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS;
using Dominio.Controle.ObjetoValor;
using Contexto.Controle.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Contexto.Controle.Enum;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Enumeradores;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarAlertaManipulacaoComando : ManipuladorComandoGenerico<SalvarAlertaComando, Contexto.Controle.DB.ContextoControle>
    {
        public SalvarAlertaManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<Contexto.Controle.DB.ContextoControle> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim)
        {   }

        public override IRespostaComando ExecutarComando(SalvarAlertaComando comando)
        {
            // The producer is opened once up front and disposed at the end of whichever branch
            // runs.
            var enviarMsg = Produtor.CreateInstance(TipoMQ.AssistenteOpAlertasMsg);

            // A positive code means an existing alert: Codigo 15 loads row 15 and edits it, while
            // 0 or any negative value creates a new alert.
            if (comando.Alerta.Codigo > 0)
            {
                var update = this.Repositorio.CarregarPorCodigo<AssistenteOpAlertas>(comando.Alerta.Codigo);
                // Only Critico, Descricao and Icone change. CodigoEmpresa, Apagado and
                // DataInsercao keep their stored values, so an edit can neither move an alert to
                // another company nor clear its deletion flag.
                update.Critico          = comando.Alerta.Critico;
                update.Descricao        = comando.Alerta.Descricao;
                update.Icone            = comando.Alerta.Icone;

                this.Repositorio.Atualizar(update);

                // The company code comes from the stored row, not from the command.
                var msg = new AlertaMsgAtualizaOV() { CodigoEmpresa = update.CodigoEmpresa };

                enviarMsg.SendMessage(msg.ToJson());
                enviarMsg.Dispose();

                return new RespostaComandoGenerico<AssistenteOpAlertas>()
                {
                    IsSucesso   = true,
                    Resposta    = update,
                    Mensagem    = "O alerta foi editado com sucesso!"
                }; 
            }
            else
            {
                // A new alert takes CodigoEmpresa from the command and starts with Apagado set to
                // TiposLogicos.Nao.
                var novoAlerta        = new AssistenteOpAlertas()
                {
                    Apagado         = TiposLogicos.Nao,
                    DataInsercao    = DateTime.Now,
                    Critico         = comando.Alerta.Critico,
                    Descricao       = comando.Alerta.Descricao,
                    Icone           = comando.Alerta.Icone,
                    CodigoEmpresa = comando.Alerta.CodigoEmpresa,
                };

                this.Repositorio.Adicionar(novoAlerta);

                // The message is built after Adicionar and names the same company the new row was
                // saved with.
                var msg = new AlertaMsgAtualizaOV() { CodigoEmpresa = novoAlerta.CodigoEmpresa };

                enviarMsg.SendMessage(msg.ToJson());
                enviarMsg.Dispose();

                return new RespostaComandoGenerico<AssistenteOpAlertas>()
                {
                    IsSucesso = true,
                    Resposta = novoAlerta,
                    Mensagem = "O alerta foi adicionado com sucesso!"
                }; 
            }
        }
    }
}
