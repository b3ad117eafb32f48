/*
 * Saves a panel template's company logo and file name, but only when the command marks the image
 * as changed. When EstadoImg is false it returns success at once without touching the repository.
 * Otherwise it loads the TemplateConfigEmpresa by Codigo or builds a new one, copies the file name
 * and logo, saves, and clears EstadoImg on the returned object. Failures are logged and answered
 * with the generic final-panel save failure message.
 */
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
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
    public class SalvarConfiguracaoEmpresaManipulacaoComando : ManipuladorComandoGenerico<SalvarConfiguracaoEmpresaComando, ContextoTerminais>
    {
        /// <summary>
        /// Holds the entity edited in ExecutarComando; the initial instance is replaced by the
        /// lookup result.
        /// </summary>
        private TemplateConfigEmpresa _TemplateConfigEmpresa = new TemplateConfigEmpresa();

        public SalvarConfiguracaoEmpresaManipulacaoComando
        (IContextoComandoDominio<ContextoTerminais> contexto)
        : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable) { }

        public override IRespostaComando ExecutarComando(SalvarConfiguracaoEmpresaComando comando)
        {
            try
            {
                //soh salva quando a imagem eh modificada
                if (!comando.ConfiguracaoEmpresa.EstadoImg)
                    return new RespostaComandoGenerico<Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoEmpresa>
                    {
                        IsSucesso = true,
                        Mensagem = EMensagensRetornoPainel.PainelFinalSalvarSucesso.ReadXML(),
                        Resposta = comando.ConfiguracaoEmpresa
                    };

                // A missing row gives null, which falls through to a new entity that then receives
                // the requested Codigo.
                _TemplateConfigEmpresa = Repositorio.CarregarPorCodigo<TemplateConfigEmpresa>(comando.ConfiguracaoEmpresa.Codigo);
                if (_TemplateConfigEmpresa == null) _TemplateConfigEmpresa = new TemplateConfigEmpresa();

                _TemplateConfigEmpresa.Codigo = comando.ConfiguracaoEmpresa.Codigo;
                _TemplateConfigEmpresa.CodigoTemplateConfig = comando.ConfiguracaoEmpresa.CodigoTemplateConfig;

                _TemplateConfigEmpresa.NomeArquivo = comando.ConfiguracaoEmpresa.NomeArquivo;
                // NomeArquivo and Logotipo are copied as given, with no check on content or size
                // here.
                _TemplateConfigEmpresa.Logotipo = comando.ConfiguracaoEmpresa.Logotipo;
                Repositorio.Atualizar<TemplateConfigEmpresa>(_TemplateConfigEmpresa);
                Repositorio.SaveChanges();

                // Clearing EstadoImg after a successful save means that resubmitting the same
                // object takes the early-return path and does not write the image again.
                comando.ConfiguracaoEmpresa.EstadoImg = false;

                return new RespostaComandoGenerico<Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoEmpresa>
                {
                    IsSucesso = true,
                    Mensagem = EMensagensRetornoPainel.PainelFinalSalvarSucesso.ReadXML(),
                    Resposta = comando.ConfiguracaoEmpresa
                };
            }
            catch (DbEntityValidationException ex)
            {
                string msg = string.Empty;
                // Validation failures from Entity Framework become one text of entity type, state
                // and per-property errors for the log; the caller receives only the failure
                // message.
                foreach (var entityValidationError in ex.EntityValidationErrors)
                {
                    msg = string.Format(EMensagensRetornoPainel.PainelSalvarValidacaoEntityFalha.ReadXML(),
                        entityValidationError.Entry.Entity.GetType().Name, entityValidationError.Entry.State);
                    foreach (var error in entityValidationError.ValidationErrors)
                    {
                        msg += string.Format(EMensagensRetornoPainel.PainelSalvarValidacaoEntityPropriedadeFalha.ReadXML(), error.PropertyName, error.ErrorMessage);
                    }
                }
                Logger.Error(new Exception(msg));
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = EMensagensRetornoPainel.PainelFinalSalvarFalha.ReadXML()
                };
            }
            catch (Exception ex)
            {
                // Any other exception is logged as is; on this path EstadoImg is left unchanged on
                // the command object.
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
