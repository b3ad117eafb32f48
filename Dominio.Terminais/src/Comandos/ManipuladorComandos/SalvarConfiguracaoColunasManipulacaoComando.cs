/*
 * Inserts or updates the column configuration of a panel template from the command's
 * ConfiguracaoColunas. The record is looked up by Codigo, and a new one is built when none exists.
 * Every caption is then copied unchanged and every boolean display flag is converted to
 * TiposLogicos.SIM or NAO, followed by a single Atualizar and SaveChanges. The base constructor
 * receives a transactional repository mode with Serializable isolation. On success the incoming
 * configuration object is echoed back; validation errors and other exceptions are logged and
 * answered with the generic final-panel save failure message.
 */
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Contexto.Terminais.Tipos;
using Dominio.Terminais.Comandos.ManipuladorComandos;
using Dominio.Terminais.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.ORM.UoW;
using InfraEstrutura.Utils;
using System;
using System.Data.Entity.Validation;
using System.Transactions;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class SalvarConfiguracaoColunasManipulacaoComando : ManipuladorComandoGenerico<SalvarConfiguracaoColunasComando, ContextoTerminais>
    {
        /// <summary>
        /// Holds the entity being edited during ExecutarComando; it starts null and is assigned a
        /// non-null value before any field is set.
        /// </summary>
        private TemplateConfigColunas _TemplateConfigColunas = null;

        public SalvarConfiguracaoColunasManipulacaoComando
        (IContextoComandoDominio<ContextoTerminais> contexto)
        : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable) { }

        public override IRespostaComando ExecutarComando(SalvarConfiguracaoColunasComando comando)
        {
            try
            {
                // Loading by the command's Codigo decides between editing an existing row and
                // creating one; a missing row yields null and falls through to a new instance.
                _TemplateConfigColunas = Repositorio.CarregarPorCodigo<TemplateConfigColunas>(comando.ConfiguracaoColunas.Codigo);
                if (_TemplateConfigColunas == null) _TemplateConfigColunas = new TemplateConfigColunas();

                // Codigo is copied even for an existing row, where it already matches, so a newly
                // built entity receives the requested key; CodigoTemplateConfig is copied as
                // given.
                _TemplateConfigColunas.Codigo = comando.ConfiguracaoColunas.Codigo;
                _TemplateConfigColunas.CodigoTemplateConfig = comando.ConfiguracaoColunas.CodigoTemplateConfig;

                _TemplateConfigColunas.DescricaoHorario = comando.ConfiguracaoColunas.DescricaoHorario;
                // Each column pairs a free-text caption with a display flag stored as
                // TiposLogicos: ExibeHorario true gives SIM, and false gives NAO.
                _TemplateConfigColunas.ExibeHorario = comando.ConfiguracaoColunas.ExibeHorario ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoLinha = comando.ConfiguracaoColunas.DescricaoLinha;
                _TemplateConfigColunas.ExibeLinha = comando.ConfiguracaoColunas.ExibeLinha ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoOrigem = comando.ConfiguracaoColunas.DescricaoOrigem;
                _TemplateConfigColunas.ExibeOrigem = comando.ConfiguracaoColunas.ExibeOrigem ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoDestino = comando.ConfiguracaoColunas.DescricaoDestino;
                _TemplateConfigColunas.ExibeDestino = comando.ConfiguracaoColunas.ExibeDestino ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoCadeirante = comando.ConfiguracaoColunas.DescricaoCadeirante;
                _TemplateConfigColunas.ExibeCadeirante = comando.ConfiguracaoColunas.ExibeCadeirante ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoProximoTerminal = comando.ConfiguracaoColunas.DescricaoProximoTerminal;
                _TemplateConfigColunas.ExibeProximoTerminal = comando.ConfiguracaoColunas.ExibeProximoTerminal ? TiposLogicos.SIM : TiposLogicos.NAO;

                // The three predicted-arrival columns are configured independently, each with its
                // own caption and flag.
                _TemplateConfigColunas.DescricaoChegadaPrevistaUm = comando.ConfiguracaoColunas.DescricaoChegadaPrevistaUm;
                _TemplateConfigColunas.ExibeChegadaPrevistaUm = comando.ConfiguracaoColunas.ExibeChegadaPrevistaUm ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoChegadaPrevistaDois = comando.ConfiguracaoColunas.DescricaoChegadaPrevistaDois;
                _TemplateConfigColunas.ExibeChegadaPrevistaDois = comando.ConfiguracaoColunas.ExibeChegadaPrevistaDois ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoChegadaPrevistaTres = comando.ConfiguracaoColunas.DescricaoChegadaPrevistaTres;
                _TemplateConfigColunas.ExibeChegadaPrevistaTres = comando.ConfiguracaoColunas.ExibeChegadaPrevistaTres ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoTipo = comando.ConfiguracaoColunas.DescricaoTipo;
                _TemplateConfigColunas.ExibeTipo = comando.ConfiguracaoColunas.ExibeTipo ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoAproximacao = comando.ConfiguracaoColunas.DescricaoAproximacao;
                _TemplateConfigColunas.ExibeAproximacao = comando.ConfiguracaoColunas.ExibeAproximacao ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoTextoAproximado = comando.ConfiguracaoColunas.DescricaoTextoAproximado;
                _TemplateConfigColunas.ExibeTextoAproximado = comando.ConfiguracaoColunas.ExibeTextoAproximado ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoTextoDentroTerminal = comando.ConfiguracaoColunas.DescricaoTextoDentroTerminal;
                _TemplateConfigColunas.ExibeTextoDentroTerminal = comando.ConfiguracaoColunas.ExibeTextoDentroTerminal ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoDistancia = comando.ConfiguracaoColunas.DescricaoDistancia;
                _TemplateConfigColunas.ExibeDistancia = comando.ConfiguracaoColunas.ExibeDistancia ? TiposLogicos.SIM : TiposLogicos.NAO;
                // Arredondar is an extra flag placed with the distance column; it has no caption
                // and uses the same SIM/NAO conversion.
                _TemplateConfigColunas.Arredondar = comando.ConfiguracaoColunas.Arredondar ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoPlataforma = comando.ConfiguracaoColunas.DescricaoPlataforma;
                _TemplateConfigColunas.ExibePlataforma = comando.ConfiguracaoColunas.ExibePlataforma ? TiposLogicos.SIM : TiposLogicos.NAO;

                _TemplateConfigColunas.DescricaoVeiculo = comando.ConfiguracaoColunas.DescricaoVeiculo;
                _TemplateConfigColunas.ExibeVeiculo = comando.ConfiguracaoColunas.ExibeVeiculo ? TiposLogicos.SIM : TiposLogicos.NAO;

                // The stored ExibeIcone flag is read from the command's ExibirIcone property,
                // whose name differs; this flag has no caption.
                _TemplateConfigColunas.ExibeIcone = comando.ConfiguracaoColunas.ExibirIcone ? TiposLogicos.SIM : TiposLogicos.NAO;

                // The two identifier flags are stored without captions, using the same SIM/NAO
                // conversion.
                _TemplateConfigColunas.ExibeIdentificadorVeiculo = comando.ConfiguracaoColunas.ExibeIdentificadorVeiculo ? TiposLogicos.SIM : TiposLogicos.NAO;
                _TemplateConfigColunas.ExibeIdentificadorLinha = comando.ConfiguracaoColunas.ExibeIdentificadorLinha ? TiposLogicos.SIM : TiposLogicos.NAO;

                // Ordem and Ordenacao are copied without conversion or range checks.
                _TemplateConfigColunas.Ordem = comando.ConfiguracaoColunas.Ordem;
                _TemplateConfigColunas.Ordenacao = comando.ConfiguracaoColunas.Ordenacao;

                // Atualizar is called for both new and existing entities, and the single
                // SaveChanges persists every field assigned above; Entity Framework validation can
                // throw here.
                Repositorio.Atualizar<TemplateConfigColunas>(_TemplateConfigColunas);
                Repositorio.SaveChanges();

                // Resposta is the command's own ConfiguracaoColunas object, not the saved entity.
                return new RespostaComandoGenerico<Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoColunas>
                {
                    IsSucesso = true,
                    Mensagem = EMensagensRetornoPainel.PainelFinalSalvarSucesso.ReadXML(),
                    Resposta = comando.ConfiguracaoColunas
                };
            }
            catch (DbEntityValidationException ex)
            {
                string msg = string.Empty;
                // Each failed entity contributes its type name and state, followed by one
                // formatted entry per invalid property with its error message.
                foreach (var entityValidationError in ex.EntityValidationErrors)
                {
                    msg = string.Format(EMensagensRetornoPainel.PainelSalvarValidacaoEntityFalha.ReadXML(),
                        entityValidationError.Entry.Entity.GetType().Name, entityValidationError.Entry.State);
                    foreach (var error in entityValidationError.ValidationErrors)
                    {
                        msg += string.Format(EMensagensRetornoPainel.PainelSalvarValidacaoEntityPropriedadeFalha.ReadXML(), error.PropertyName, error.ErrorMessage);
                    }
                }
                // Only the log keeps these details; the response carries the generic failure
                // message and no Resposta.
                Logger.Error(new Exception(msg));
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = EMensagensRetornoPainel.PainelFinalSalvarFalha.ReadXML()
                };
            }
            catch (Exception ex)
            {
                // Any other exception is logged unchanged and produces the same failure response.
                Logger.Error(ex);
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = EMensagensRetornoPainel.PainelFinalSalvarFalha.ReadXML()
                };
            }
        }
    }
}
