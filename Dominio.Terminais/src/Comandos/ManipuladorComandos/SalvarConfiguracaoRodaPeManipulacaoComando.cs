/*
 * Loads the footer settings row of a template config by the code in the command, copies titles,
 * times, message texts, optional images and display flags onto it, and saves it through the base
 * handler's repository. The handler passes RepositorioTipoComandoTransacao.Sim to the base class,
 * and the update and the save both happen within one ExecutarComando call. On success the reply is
 * a RespostaComandoGenerico typed with ConfiguracaoRodaPe. On any failure it is typed with string,
 * carries only a resource message, and the details go to Logger. Entity Framework validation
 * failures are caught on their own so that their entity and property details can be logged.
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
    /// <summary>
    /// Updates the footer settings of an existing template config; it loads the row by code and
    /// never creates one.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarConfiguracaoRodaPeManipulacaoComando : InfraEstrutura.Geral.CQRS.ManipuladorComandoGenerico<SalvarConfiguracaoRodaPeComando, ContextoTerminais>
    {
        /// <summary>
        /// The instance created here is replaced by the loaded row at the start of each call,
        /// before any property is set, so it is never written to the database.
        /// </summary>
        TemplateConfigRodape _TemplateConfigRodaPe = new TemplateConfigRodape();

        /// <summary>
        /// Unlike the platform handler, no AutoMapper maps are created here, because every property
        /// is copied by hand in ExecutarComando.
        /// </summary>
        public SalvarConfiguracaoRodaPeManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoTerminais> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim)
        {
        }

        /// <summary>
        /// The result comes from a load, a property-by-property copy, an update and a single
        /// SaveChanges. Any exception along that path turns into a failure reply instead of
        /// reaching the caller.
        /// </summary>
        public override IRespostaComando ExecutarComando(SalvarConfiguracaoRodaPeComando comando)
        {
            try
            {
                // When no row matches the code, the next assignment throws and the caller receives
                // the generic failure response.
                _TemplateConfigRodaPe = Repositorio.CarregarPorCodigo<TemplateConfigRodape>(comando.ConfiguracaoRodaPe.Codigo);
                // Booleans from the command are stored as TiposLogicos Sim or Não, not as bool.
                _TemplateConfigRodaPe.ExibirSaidasPrevistas = comando.ConfiguracaoRodaPe.ExibirSaidasPrevistas ? TiposLogicos.Sim : TiposLogicos.Não;
                // Titles, times and message texts are copied exactly as given, with no check for
                // null or empty values, so a command carrying null writes null into the row.
                _TemplateConfigRodaPe.TituloSecaoSaidasPrevistas = comando.ConfiguracaoRodaPe.TituloSecaoSaidasPrevistas;
                _TemplateConfigRodaPe.TempoSaidasIntervaloSaidasPrevistas = comando.ConfiguracaoRodaPe.TempoSaidasIntervaloSaidasPrevistas;
                _TemplateConfigRodaPe.TempoPaginacaoSaidasPrevistas = comando.ConfiguracaoRodaPe.TempoPaginacaoSaidasPrevistas;
                _TemplateConfigRodaPe.ExibirLinhaSaidasPrevistas = comando.ConfiguracaoRodaPe.ExibirLinhaSaidasPrevistas ? TiposLogicos.Sim : TiposLogicos.Não;
                _TemplateConfigRodaPe.ExibirHorarioSaidasPrevistas = comando.ConfiguracaoRodaPe.ExibirHorarioSaidasPrevistas ? TiposLogicos.Sim : TiposLogicos.Não;
                _TemplateConfigRodaPe.ExibirIconeVeiculoSaidasPrevistas = comando.ConfiguracaoRodaPe.ExibirIconeVeiculoSaidasPrevistas ? TiposLogicos.Sim : TiposLogicos.Não;
                _TemplateConfigRodaPe.ExibirIdentificadorVeiculoSaidasPrevistas = comando.ConfiguracaoRodaPe.ExibirIdentificadorVeiculoSaidasPrevistas ? TiposLogicos.Sim : TiposLogicos.Não;
                _TemplateConfigRodaPe.ExibirPlataformaSaidasPrevistas = comando.ConfiguracaoRodaPe.ExibirPlataformaSaidasPrevistas ? TiposLogicos.Sim : TiposLogicos.Não;
                _TemplateConfigRodaPe.ExibirMensagensCustomizaveis = comando.ConfiguracaoRodaPe.ExibirMensagensCustomizaveis ? TiposLogicos.Sim : TiposLogicos.Não;
                _TemplateConfigRodaPe.TituloSecaoMensagensCustomizaveis = comando.ConfiguracaoRodaPe.TituloSecaoMensagensCustomizaveis;
                _TemplateConfigRodaPe.TempoMensagensCustomizaveis = comando.ConfiguracaoRodaPe.TempoMensagensCustomizaveis;
                _TemplateConfigRodaPe.MensagemUmMensagensCustomizaveis = comando.ConfiguracaoRodaPe.MensagemUmMensagensCustomizaveis;
                _TemplateConfigRodaPe.MensagemDoisMensagensCustomizaveis = comando.ConfiguracaoRodaPe.MensagemDoisMensagensCustomizaveis;
                _TemplateConfigRodaPe.MensagemTresMensagensCustomizaveis = comando.ConfiguracaoRodaPe.MensagemTresMensagensCustomizaveis;

                // Each image slot is overwritten only when its EstadoImg flag is set; otherwise
                // the stored name and image stay as they were, so a command without images does
                // not clear them.
                if (comando.ConfiguracaoRodaPe.EstadoImgUm)
                {
                    // Name and image are assigned together, so a slot never ends up with one
                    // updated and the other left as it was.
                    _TemplateConfigRodaPe.NomeImagemUmMensagensCustomizaveis = comando.ConfiguracaoRodaPe.NomeImagemUmMensagensCustomizaveis;
                    _TemplateConfigRodaPe.ImagemUmMensagensCustomizaveis = comando.ConfiguracaoRodaPe.ImagemUmMensagensCustomizaveis;
                }
                if (comando.ConfiguracaoRodaPe.EstadoImgDois)
                {

                    _TemplateConfigRodaPe.NomeImagemDoisMensagensCustomizaveis = comando.ConfiguracaoRodaPe.NomeImagemDoisMensagensCustomizaveis;
                    _TemplateConfigRodaPe.ImagemDoisMensagensCustomizaveis = comando.ConfiguracaoRodaPe.ImagemDoisMensagensCustomizaveis;
                }
                if (comando.ConfiguracaoRodaPe.EstadoImgTres)
                {
                    _TemplateConfigRodaPe.NomeImagemTresMensagensCustomizaveis = comando.ConfiguracaoRodaPe.NomeImagemTresMensagensCustomizaveis;
                    _TemplateConfigRodaPe.ImagemTresMensagensCustomizaveis = comando.ConfiguracaoRodaPe.ImagemTresMensagensCustomizaveis;
                }

                // The entity passed to Atualizar was loaded from this same repository, and
                // SaveChanges then writes all the copied values in one step.
                Repositorio.Atualizar(_TemplateConfigRodaPe);
                Repositorio.SaveChanges();

                // The response echoes the command's object, not the row just saved.
                return new RespostaComandoGenerico<ConfiguracaoRodaPe>
                {
                    IsSucesso = true,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelFinalSalvarSucesso),
                    Resposta = comando.ConfiguracaoRodaPe
                };
            }
            catch (DbEntityValidationException dbEx)
            {
                string mensagemErro = string.Empty;
                // For each entity that fails validation, a header is formatted from its type name
                // and entry state, and one formatted part is then added per property error.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Assignment, not append: only the last failing entity's details survive into
                    // the logged message.
                    mensagemErro = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarValidacaoEntityFalha), validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        mensagemErro += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarValidacaoEntityPropriedadeFalha), validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // The built message is wrapped in a new Exception so that Logger.Error receives an
                // exception carrying the validation details.
                Logger.Error(new Exception(mensagemErro));
                // The caller gets the same failure message for validation errors and for any other
                // error; only the log tells them apart.
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelFinalSalvarFalha)
                };
            }
            catch (Exception ex)
            {
                // Every other exception is logged whole, including the one raised when no row
                // matches the code.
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
