/*
 * Saves the editor screen settings of a company, either updating the RotasConfig with the given
 * Codigo or creating a new one. The six layer toggles (Setor, Pacmans, Vertices, Rotas, InicioFim,
 * Sentido) are packed into one integer, CamadasVisualizacao, by reading them as a binary string
 * with Setor as the most significant bit. The stored entity is then unpacked back into a
 * Configuracoes value for the caller, so the response reflects what was written rather than the
 * raw command. Errors are logged and answered with messages read from the XML resource.
 */
namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    using System;
    using System.Data.Entity.Validation;
    using System.Linq;
    using System.Transactions;

    using Contexto.EditorRotas.DB;
    using Contexto.EditorRotas.Entidades;

    using Dominio.EditorRotas.Enumeradores;
    using Dominio.EditorRotas.ObjetoValor;

    using InfraEstrutura;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS;
    using InfraEstrutura.Geral.CQRS.Comando;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using InfraEstrutura.Utils;

    /// <summary>
    /// Time de Roteirização
    /// Salva as configurações da Tela
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarConfiguracoesManipulacaoComando : ManipuladorComandoGenerico<SalvarConfiguracoesComando, ContextoEditorRotas>
    {
        public SalvarConfiguracoesManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }
        
        public override IRespostaComando ExecutarComando(SalvarConfiguracoesComando comando)
        {
            try
            {
                RotasConfig retorno = this.Repositorio.CarregarPorCodigo<RotasConfig>(comando.Configuracoes.Codigo);

                // Bits are written in a fixed order that the unpacking below must mirror. Example:
                // Setor, Vertices and Rotas on with the rest off give "101100".
                string visao = (comando.Configuracoes.Setor ? "1" : "0") +
                               (comando.Configuracoes.Pacmans ? "1" : "0") +
                               (comando.Configuracoes.Vertices ? "1" : "0") +
                               (comando.Configuracoes.Rotas ? "1" : "0") +
                               (comando.Configuracoes.InicioFim ? "1" : "0") +
                               (comando.Configuracoes.Sentido ? "1" : "0");

                if (retorno != null)
                {
                    // Convert.ToInt32 with base 2 turns "101100" into 44; six flags always give a
                    // value from 0 to 63.
                    retorno.CamadasVisualizacao = Convert.ToInt32(visao, 2);
                    retorno.EficienciaOperacao = comando.Configuracoes.EficienciaOperacao;
                    retorno.EficienciaSetor = comando.Configuracoes.EficienciaSetor;
                    retorno.PaginacaoGrid = comando.Configuracoes.PaginacaoGrid;
                    // StyleMapa is copied from the command only in this update branch.
                    retorno.StyleMapa = (int)comando.Configuracoes.StyleMapa;                    
                    this.Repositorio.Atualizar(retorno);
                }
                else
                {
                    // A new record takes the company code from the command and starts with
                    // EStyleMapa.StantardAll, whatever StyleMapa the command sent. No Codigo is
                    // set here, so the Codigo returned below is whatever the entity holds after
                    // Adicionar.
                    retorno = new RotasConfig()
                                  {
                                      CodigoEmpresa = comando.Configuracoes.CodigoEmpresa,
                                      CamadasVisualizacao = Convert.ToInt32(visao, 2),
                                      EficienciaOperacao = comando.Configuracoes.EficienciaOperacao,
                                      EficienciaSetor = comando.Configuracoes.EficienciaSetor,
                                      PaginacaoGrid = comando.Configuracoes.PaginacaoGrid,
                                      StyleMapa = (int)EStyleMapa.StantardAll
                                  };
                    this.Repositorio.Adicionar(retorno);
                }

                // Convert.ToString drops leading zeros, so PadLeft restores six characters before
                // indexing. For example, with Setor off, 24 comes back as "11000" and is padded to
                // "011000", keeping Setor at index 0.
                char[] visaoConfig = Convert.ToString(retorno.CamadasVisualizacao, 2).PadLeft(6, '0').ToArray();

                // Each character index matches the position its flag had when packing. The
                // remaining fields are read from the entity, so a newly created record returns
                // StantardAll.
                var configuracoes = new Configuracoes()
                                        {
                                            Setor = visaoConfig[0] == '1',
                                            Pacmans = visaoConfig[1] == '1',
                                            Vertices = visaoConfig[2] == '1',
                                            Rotas = visaoConfig[3] == '1',
                                            InicioFim = visaoConfig[4] == '1',
                                            Sentido = visaoConfig[5] == '1',
                                            Codigo = retorno.Codigo,
                                            StyleMapa = (EStyleMapa)retorno.StyleMapa,
                                            CodigoEmpresa = retorno.CodigoEmpresa,
                                            EficienciaOperacao = retorno.EficienciaOperacao,
                                            EficienciaSetor = retorno.EficienciaSetor,
                                            PaginacaoGrid = retorno.PaginacaoGrid
                                        };

                return new RespostaComandoGenerico<Configuracoes>
                           {
                               IsSucesso = true,
                               Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarConfiguracaoSucesso),
                               Resposta = configuracoes
                           };
            }
            catch (DbEntityValidationException ex)
            {
                string msg = string.Empty;

                // Each entity's header overwrites msg here too, so only the last failing entity's
                // errors are logged.
                foreach (var eve in ex.EntityValidationErrors)
                {
                    msg = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarConfiguracaoValidacaoEntityFalha), eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        msg += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarConfiguracaoValidacaoEntityPropriedadeFalha), ve.PropertyName, ve.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(msg));

                // The failure responses are typed RespostaComandoGenerico<string> and carry no
                // Resposta, unlike the success response, which is typed with Configuracoes.
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarConfiguracaoFalha),
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarConfiguracaoFalha),
                };
            }
        }
    }
}
