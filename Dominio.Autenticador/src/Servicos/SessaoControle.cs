/*
 * Keeps per-user session state for an ASP.NET Membership application: it copies operation and
 * vehicle filters onto the current Membership user, stores users and company lookups in an
 * injected cache, counts login attempts, and issues a signed public token. Filter updates read the
 * logged-in user through Membership.GetUser and only change that object in memory. Cache entries
 * are found again only through keys from Especificacao.GerarChaveCache, so the add, load and
 * remove calls for the same entry must build the same key. The attempt counter and the token are
 * independent of the filters and of each other.
 */
using Contexto.Comum.Entidades;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;
using Dominio.Comum;
using Dominio.Comum.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web.Security;

namespace Dominio.Autenticador.Servicos
{
    [ActiveClassUnityAplicacao]
    public class SessaoControle : Contratos.Aplicacao.ISessaoControle
    {
        private readonly ICache _cache;
        private readonly IClienteGenerico _client;

        public SessaoControle(ICache cache,
                              IClienteGenerico cliente)
        {
            _cache = cache;
            _client = cliente;
        }

        /// <summary>
        /// Builds a new FiltroUsuario from the arguments and replaces the current user's Filtro
        /// with it. Any exception is logged and swallowed, so callers never learn that the update
        /// failed.
        /// </summary>
        public void AtualizaFiltroUsuario(string Terminais,
                                          string Linhas,
                                          string LinhasOrigens,
                                          string Veiculos,
                                          List<ItemLista> Tabelas,
                                          string TiposAlarmes,
                                          string StatusFcv,
                                          string StatusAlarme,
                                          DateTime dataHora,
                                          string motoristas,
                                          string operacoes,
                                          string estadosFCVAtiva,
                                          string estadosFCVInativa,
                                          string estadosFCVFinalizada,
                                          string ordenar)
        {
            try
            {
                UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;

                if (usuario != null)
                {
                    var filtroUsuario = new FiltroUsuario();
                    // The existing filter's Codigo is carried over so the replacement keeps the
                    // same identity. A user with no filter yet gets 0.
                    filtroUsuario.Codigo = usuario.Filtro != null ? usuario.Filtro.Codigo : 0;
                    filtroUsuario.CodigoUsuario = usuario.CodigoUsuario;
                    filtroUsuario.Terminais = Terminais;
                    filtroUsuario.Linhas = Linhas;
                    filtroUsuario.LinhasOrigens = LinhasOrigens;
                    filtroUsuario.Operacoes = operacoes;
                    filtroUsuario.TiposAlarmes = TiposAlarmes;
                    filtroUsuario.StatusAlarme = StatusAlarme;
                    filtroUsuario.StatusFcv = StatusFcv;
                    filtroUsuario.Motoristas = motoristas;
                    filtroUsuario.DataHora = dataHora;
                    filtroUsuario.Veiculos = Veiculos;
                    filtroUsuario.EstadosFCVAtiva = estadosFCVAtiva;
                    filtroUsuario.EstadosFCVInativa = estadosFCVInativa;
                    filtroUsuario.EstadosFCVFinalizada = estadosFCVFinalizada;
                    filtroUsuario.Ordenar = ordenar;

                    // A null or empty list is stored as an empty string, not as a serialized empty
                    // JSON array.
                    if (Tabelas != null && Tabelas.Count > 0)
                        filtroUsuario.Tabelas = Tabelas.ToJson();
                    else
                        filtroUsuario.Tabelas = string.Empty;

                    usuario.Filtro = filtroUsuario;
                }
                else
                {
                    Logger.Info("Usuário não encontrado para Filtro de Operação", TipoInfoLogger.ParametroEntrada);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The caller's object is changed in place, with its Codigo and CodigoUsuario overwritten,
        /// and then attached to the user. Errors are logged and swallowed, as in
        /// AtualizaFiltroUsuario.
        /// </summary>
        public void AtualizaFiltroUsuarioVeiculo(FiltroUsuarioVeiculo filtroUsuario)
        {
            try
            {
                UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;

                if (usuario != null)
                {

                    filtroUsuario.Codigo = usuario.FiltroVeiculo != null ? usuario.FiltroVeiculo.Codigo : 0;
                    filtroUsuario.CodigoUsuario = usuario.CodigoUsuario;
                    usuario.FiltroVeiculo = filtroUsuario;
                }
                else
                {
                    Logger.Info("Usuário não encontrado para Filtro de veiculos", TipoInfoLogger.ParametroEntrada);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void AdicionarUsuarioCache(UsuarioMembership usuario)
        {
            // The key comes from NomeDoUsuario, so CarregarUsuarioCache finds this entry only when
            // it is given that same name.
            _cache.Adicionar<UsuarioMembership>(Especificacao.GerarChaveCache.ChaveUsuarioMembership(usuario.NomeDoUsuario), usuario);
        }

        public UsuarioMembership CarregarUsuarioCache(string usuario)
        {
            return _cache.Carregar<UsuarioMembership>(Especificacao.GerarChaveCache.ChaveUsuarioMembership(usuario));
        }

        public void RemoverUsuarioCache(UsuarioMembership usuario)
        {
            _cache.RemoverCache(Especificacao.GerarChaveCache.ChaveUsuarioMembership(usuario.NomeDoUsuario));
        }

        public void AdicionaLoginEmpresa(string login, string senha, Empresa empresa)
        {
            // The key joins the upper-cased login and the unchanged senha with "||". For example,
            // login "joao" and senha "Abc" give "JOAO||Abc". The login is therefore
            // case-insensitive and the senha case-sensitive.
            String chaveCache = Especificacao.GerarChaveCache.ChaveIdEmpresaLogin(string.Format("{0}||{1}", login.ToUpper(), senha));
            _cache.Adicionar<Empresa>(chaveCache, empresa);
        }

        public Empresa BuscaCodigoEmpresaOnLogin(string login, string senha)
        {
            // Must build exactly the same key as AdicionaLoginEmpresa, or the lookup misses.
            return _cache.Carregar<Empresa>(Especificacao.GerarChaveCache.ChaveIdEmpresaLogin(string.Format("{0}||{1}", login.ToUpper(), senha)));
        }

        /// <summary>
        /// Counts attempts for a user code and returns the new count. Every call pushes the expiry
        /// forward, so the count resets only after TempoParaBloqueio minutes with no further call.
        /// </summary>
        public int AtualizarUsuariosBloqueio(int codigo)
        {
            var tentativas = (int?)_cache.Carregar(Especificacao.GerarChaveCache.ChaveCodUsuariosBloqueio(codigo));

            int tempoParaBloqueio = 5;

            // A missing or non-numeric TempoParaBloqueio setting falls back to 5 minutes.
            if (!int.TryParse(ConfigurationManager.AppSettings["TempoParaBloqueio"], out tempoParaBloqueio))
                tempoParaBloqueio = 5;

            // With the default window, three calls made less than 5 minutes apart return 1, 2 and
            // 3, and a fourth call after a 5-minute gap returns 1 again.
            if (tentativas.HasValue)
            {
                tentativas = tentativas + 1;
                _cache.AtualizarComExpiracao(Especificacao.GerarChaveCache.ChaveCodUsuariosBloqueio(codigo), tentativas.Value, DateTimeOffset.Now.AddMinutes(tempoParaBloqueio));
            }
            else
            {
                tentativas = 1;
                _cache.AdicionarComExpiracao(Especificacao.GerarChaveCache.ChaveCodUsuariosBloqueio(codigo), tentativas.Value, DateTimeOffset.Now.AddMinutes(tempoParaBloqueio));
            }

            return tentativas.Value;
        }

        public void RemoverUsuariosBloqueio(int codigo)
        {
            _cache.RemoverCache(Especificacao.GerarChaveCache.ChaveCodUsuariosBloqueio(codigo));
        }

        public string GerarTokenPublico(UsuarioMembership user)
        {
            // No token is issued for a null user or for one whose Bloqueado flag is "T".
            if (user == null || user.UsuarioAutenticador.Bloqueado == "T") return null;

            const string salt = "<TOKEN_SALT>";
            // The payload has six semicolon-separated fields: the issue time, an expiry 48 hours
            // later, the user code, the user name, the company code and the company description.
            // Times use the invariant culture, so the format does not depend on the server locale.
            string token = DateTime.Now.ToString(CultureInfo.InvariantCulture)
                + ";" + DateTime.Now.AddHours(48).ToString(CultureInfo.InvariantCulture)
                + ";" + user.CodigoUsuario.ToString()
                + ";" + user.UserName
                + ";" + user.CodigoEmpresa.ToString()
                + ";" + user.DescricaoEmpresa;

            // The MD5 of the payload plus the salt is appended as a seventh field. A verifier must
            // recompute it over the first six fields with the same salt.
            token = token + ";" + (token + salt).GerarMD5();

            // The whole string, hash included, is UTF-8 encoded and then Base64 encoded.
            var tokenSalt = Convert.ToBase64String(Encoding.UTF8.GetBytes(token));

            // Returns a JSON object holding the Base64 token and the user name.
            return "{ \"token\":\"" + tokenSalt + "\", \"userName\":\"" + user.UserName + "\" }";
        }
    }
}
