/*
 * Replaces the whole set of platform template rows that belong to one template configuration with
 * the rows sent in the command. It reads the configuration code from the first item and loads the
 * stored rows with that code through a specification. It then queues those rows for removal,
 * queues the mapped command items for insertion and writes both in one SaveChanges call. On
 * success the inserted entities are mapped back and returned. Entity validation failures and any
 * other exception are logged and turned into a failure response that carries only a resource
 * message.
 */
using AutoMapper;
using Aplicacao.Geral;
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.Especificacao;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Utils;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class SalvarConfiguracaoPlataformaManipulacaoComando : InfraEstrutura.Geral.CQRS.ManipuladorComandoGenerico<SalvarConfiguracaoPlataformaComando, ContextoTerminais>
    {
        TemplateConfigPlataforma _TemplateConfigPlataforma = new TemplateConfigPlataforma();

        public SalvarConfiguracaoPlataformaManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoTerminais> contexto)
          : base(contexto, RepositorioTipoComandoTransacao.Sim)
        {
            // Registers the AutoMapper maps in both directions, because the command items are
            // mapped to entities before saving and the saved entities are mapped back for the
            // response.
            Mapper.CreateMap<ConfiguracaoPlataforma, TemplateConfigPlataforma>();
            Mapper.CreateMap<TemplateConfigPlataforma, ConfiguracaoPlataforma>();
        }

        public override IRespostaComando ExecutarComando(SalvarConfiguracaoPlataformaComando comando)
        {
            try
            {
                // The first item decides which stored set is replaced. An empty list makes First
                // throw, and the generic catch turns that into a failure response.
                int codigoTemplateConfig = comando.ConfiguracaoPlataforma.First().CodigoTemplateConfig;

                var templatesPlataforma = Repositorio.CarregarPorEspecificacoes(
                    EspecificacaoTerminais.CarregarTemplateConfigPlataformaPorCodigoConfig(codigoTemplateConfig)
                ).ToList();

                var templatesPlataformaAdicionar = comando.ConfiguracaoPlataforma.MapearListaPara<TemplateConfigPlataforma>().ToList();

                // Removals are queued before the additions so that the single SaveChanges swaps
                // the old set for the new one. For example, three stored rows and two sent items
                // end up as two rows.
                templatesPlataforma.ForEach(x => Repositorio.Remover(x));

                templatesPlataformaAdicionar.ForEach(x => Repositorio.Adicionar(x));

                Repositorio.SaveChanges();

                return new RespostaComandoGenerico<List<ConfiguracaoPlataforma>>
                {
                    IsSucesso = true,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelFinalSalvarSucesso),
                    Resposta = templatesPlataformaAdicionar.MapearListaPara<ConfiguracaoPlataforma>().ToList()
                };
            }
            catch (DbEntityValidationException dbEx)
            {
                // The detailed validation text built here only goes to the log. The caller still
                // gets the generic save-failure message with no Resposta.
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
