/*
 * Inserts or updates the visual layout of a panel template, meaning the header, grid and footer
 * colours and texts taken from the command's ConfiguracaoLayout. The TemplateConfigLayout is
 * loaded by Codigo, or created when absent, and every field is copied without conversion. One
 * Atualizar plus SaveChanges persists it under the transactional, Serializable setup that the base
 * constructor receives. Success echoes the incoming layout object; validation errors and other
 * exceptions are logged and answered with the generic final-panel save failure message.
 */
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.Comandos.ManipuladorComandos;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.Especificacao;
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
    public class SalvarConfiguracaoLayoutManipulacaoComando : ManipuladorComandoGenerico<SalvarConfiguracaoLayoutComando, ContextoTerminais>
    {
        /// <summary>
        /// Holds the entity edited in ExecutarComando; the initial instance is discarded because
        /// the lookup result replaces it.
        /// </summary>
        private TemplateConfigLayout _TemplateConfigLayout = new TemplateConfigLayout();

        public SalvarConfiguracaoLayoutManipulacaoComando
        (IContextoComandoDominio<ContextoTerminais> contexto)
        : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable) { }

        public override IRespostaComando ExecutarComando(SalvarConfiguracaoLayoutComando comando)
        {
            try
            {
                // A null result means no row has that Codigo, so a new entity is built and
                // receives the requested Codigo below.
                _TemplateConfigLayout = Repositorio.CarregarPorCodigo<TemplateConfigLayout>(comando.ConfiguracaoLayout.Codigo);
                if (_TemplateConfigLayout == null) _TemplateConfigLayout = new TemplateConfigLayout();

                _TemplateConfigLayout.Codigo = comando.ConfiguracaoLayout.Codigo;
                _TemplateConfigLayout.CodigoTemplateConfig = comando.ConfiguracaoLayout.CodigoTemplateConfig;

                // Header, grid and footer values are copied one to one with no conversion, unlike
                // the column flags, so whatever the command holds is stored as sent.
                _TemplateConfigLayout.CabecalhoBackground = comando.ConfiguracaoLayout.CabecalhoBackground;
                _TemplateConfigLayout.CabecalhoCorFonte = comando.ConfiguracaoLayout.CabecalhoCorFonte;
                _TemplateConfigLayout.CabecalhoCorNumPagina = comando.ConfiguracaoLayout.CabecalhoCorNumPagina;
                _TemplateConfigLayout.CabecalhoPaginador = comando.ConfiguracaoLayout.CabecalhoPaginador;
                _TemplateConfigLayout.CabecalhoTituloPainelRelogio = comando.ConfiguracaoLayout.CabecalhoTituloPainelRelogio;
                _TemplateConfigLayout.GridBackgroundColunas = comando.ConfiguracaoLayout.GridBackgroundColunas;
                _TemplateConfigLayout.GridCorFontePrincipal = comando.ConfiguracaoLayout.GridCorFontePrincipal;
                _TemplateConfigLayout.GridCorFonteSecundaria = comando.ConfiguracaoLayout.GridCorFonteSecundaria;
                _TemplateConfigLayout.GridCorLinha1 = comando.ConfiguracaoLayout.GridCorLinha1;
                _TemplateConfigLayout.GridCorLinha2 = comando.ConfiguracaoLayout.GridCorLinha2;
                _TemplateConfigLayout.GridCorTituloColunas = comando.ConfiguracaoLayout.GridCorTituloColunas;
                // GridLinhas is copied as given; no range is enforced here.
                _TemplateConfigLayout.GridLinhas = comando.ConfiguracaoLayout.GridLinhas;
                _TemplateConfigLayout.GridTituloColuna = comando.ConfiguracaoLayout.GridTituloColuna;
                _TemplateConfigLayout.RodapeBackground = comando.ConfiguracaoLayout.RodapeBackground;
                _TemplateConfigLayout.RodapeCorFontePrincipal = comando.ConfiguracaoLayout.RodapeCorFontePrincipal;
                _TemplateConfigLayout.RodapeCorFonteSecundaria = comando.ConfiguracaoLayout.RodapeCorFonteSecundaria;
                _TemplateConfigLayout.RodapeHorario = comando.ConfiguracaoLayout.RodapeHorario;
                _TemplateConfigLayout.RodapeLinhaPlataforma = comando.ConfiguracaoLayout.RodapeLinhaPlataforma;

                // The same Atualizar call serves new and existing entities, and SaveChanges is
                // where Entity Framework validation can throw the exception handled below.
                Repositorio.Atualizar<TemplateConfigLayout>(_TemplateConfigLayout);
                Repositorio.SaveChanges();

                // Resposta is the command's own ConfiguracaoLayout object, not the saved entity.
                return new RespostaComandoGenerico<Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoLayout>
                {
                    IsSucesso = true,
                    Mensagem = EMensagensRetornoPainel.PainelFinalSalvarSucesso.ReadXML(),
                    Resposta = comando.ConfiguracaoLayout
                };
            }
            catch (DbEntityValidationException ex)
            {
                string msg = string.Empty;
                // Each invalid entity adds its type name and state, followed by one entry per
                // invalid property, to the text that is logged.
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
                // Any other exception is logged unchanged and gets the same failure response, with
                // no Resposta.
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
