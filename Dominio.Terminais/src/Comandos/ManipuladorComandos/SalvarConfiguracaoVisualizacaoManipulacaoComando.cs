/*
 * Saves the display settings of one template configuration by inserting or editing a single
 * TemplateConfigVisualizacao row. ExecutarComando loads the row by the code in the command and
 * falls back to a new entity when none is found. It copies each setting over by hand, converting
 * the boolean flags to TiposLogicos values, then passes the entity to Atualizar and saves. The
 * success response echoes the command's own settings object rather than the stored entity.
 * Validation errors and other exceptions are logged and answered with the generic failure message.
 */
using AutoMapper;
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Contexto.Terminais.Tipos;
using Dominio.Terminais.Especificacao;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Utils;
using System;
using System.Data.Entity.Validation;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class SalvarConfiguracaoVisualizacaoManipulacaoComando : InfraEstrutura.Geral.CQRS.ManipuladorComandoGenerico<SalvarConfiguracaoVisualizacaoComando, ContextoTerminais>
    {
        /// <summary>
        /// Holds the entity being saved. Each ExecutarComando call overwrites it with the loaded or
        /// newly created row, so the instance it starts with is replaced before use.
        /// </summary>
        TemplateConfigVisualizacao _TemplateConfigVisualizacao = new TemplateConfigVisualizacao();

        public SalvarConfiguracaoVisualizacaoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoTerminais> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim)
        {
         
        }

        public override IRespostaComando ExecutarComando(SalvarConfiguracaoVisualizacaoComando comando)
        {
            try
            {
                _TemplateConfigVisualizacao = Repositorio.CarregarPorCodigo<TemplateConfigVisualizacao>(comando.ConfiguracaoVisualizacao.Codigo);
                // When no row has this code, the loader's null result is replaced by a fresh
                // entity. The next lines fill it in, including the Codigo taken from the command.
                _TemplateConfigVisualizacao = _TemplateConfigVisualizacao ?? new TemplateConfigVisualizacao();

                _TemplateConfigVisualizacao.Codigo = comando.ConfiguracaoVisualizacao.Codigo;
                _TemplateConfigVisualizacao.CodigoTemplateConfig = comando.ConfiguracaoVisualizacao.CodigoTemplateConfig;
                _TemplateConfigVisualizacao.TituloPagina = comando.ConfiguracaoVisualizacao.TituloPagina;
                // The three flags are stored as TiposLogicos rather than bool. For example,
                // ExibirTempoReal = true becomes TiposLogicos.Sim and false becomes
                // TiposLogicos.Não.
                _TemplateConfigVisualizacao.ExibirChegadaPrevisao = comando.ConfiguracaoVisualizacao.ExibirChegadaPrevisao ? TiposLogicos.Sim : TiposLogicos.Não;
                _TemplateConfigVisualizacao.ExibirTempoReal = comando.ConfiguracaoVisualizacao.ExibirTempoReal ? TiposLogicos.Sim : TiposLogicos.Não;
                _TemplateConfigVisualizacao.IconeTempoReal = comando.ConfiguracaoVisualizacao.IconeTempoReal ? TiposLogicos.Sim : TiposLogicos.Não;
                _TemplateConfigVisualizacao.TempoPaginacao = comando.ConfiguracaoVisualizacao.TempoPaginacao;
                _TemplateConfigVisualizacao.ConsiderarEnlaces = comando.ConfiguracaoVisualizacao.ConsiderarEnlaces;

                Repositorio.Atualizar(_TemplateConfigVisualizacao);
                Repositorio.SaveChanges();


                // Resposta is the incoming ConfiguracaoVisualizacao object, not the entity that
                // was saved.
                return new RespostaComandoGenerico<ConfiguracaoVisualizacao>
                {
                    IsSucesso = true,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelFinalSalvarSucesso),
                    Resposta = comando.ConfiguracaoVisualizacao
                };
            }
            catch (DbEntityValidationException dbEx)
            {
                // Each failing entity contributes its type name and state, followed by one
                // formatted line per invalid property. This text is only logged; the caller gets
                // the generic failure message.
                string mensagemErro = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    mensagemErro = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarValidacaoEntityFalha), validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        mensagemErro += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarValidacaoEntityPropriedadeFalha), validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(mensagemErro));

                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelFinalSalvarFalha)
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelFinalSalvarFalha)
                };
            }
        }
    }
}
