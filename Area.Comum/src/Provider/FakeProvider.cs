/*
 * Membership provider that accepts every login without checking credentials. Each ValidaUsuario
 * overload builds a fixed UsuarioMembership and adds it to the process-wide MemoryCache under one
 * key. GetUsuario returns that cached entry whatever username is asked for, or null before any
 * validation has run. The built user gets fixed user, company and type codes and a vehicle list,
 * and the IProviderAutenticador members hold no state.
 */
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;
using InfraEstrutura.Acesso;
using System.Runtime.Caching;
using System;

namespace Area.Comum.Provider
{
    public class FakeProvider : Dominio.Geral.Membership.MembershipProviderGenerico, IProviderAutenticador
    {
        /// <summary>
        /// MemoryCache.Default is one cache per process, so every instance of this provider reads
        /// and writes the same entry.
        /// </summary>
        private readonly ObjectCache CacheUsuarios = MemoryCache.Default;
        private readonly string CHAVECACHE_USUARIO_FAKE = "USUARIO_FAKE_LOGIN_AUTOMATICO";

        public override string GetApplicationName()
        {
            return "Rastreamento";
        }

        public override System.Web.Security.MembershipUser GetUsuario(string username, bool userIsOnline)
        {
            // The username and online flag are ignored; the cast expects the stored
            // UsuarioMembership to be a MembershipUser.
            System.Web.Security.MembershipUser usuarioLogado = (System.Web.Security.MembershipUser)CacheUsuarios[CHAVECACHE_USUARIO_FAKE];
            return usuarioLogado ?? null;
        }

        /// <summary>
        /// Both overloads ignore their arguments and return true once the fixed user is cached.
        /// </summary>
        public override bool ValidaUsuario(string username, string password)
        {
            LoginAutomaticoGenerico();
            return true;
        }

        public override bool ValidaUsuario(string usuario, int codigoEmpresa)
        {
            LoginAutomaticoGenerico();
            return true;
        }

        private void LoginAutomaticoGenerico()
        {
            UsuarioMembership membership = GetUsuarioMembership();
            // ObjectCache.Add inserts only when the key is absent and returns false otherwise, so
            // the first cached user stays and later logins do not replace it; the default policy
            // sets no expiration.
            CacheUsuarios.Add(CHAVECACHE_USUARIO_FAKE, membership, new CacheItemPolicy(), null);
        }

        private UsuarioMembership GetUsuarioMembership()
        {
            UsuarioMembership membership = new UsuarioMembership(NomeApplicacao, "SUPORTE",
                0, "", string.Empty, string.Empty, true, false,
                "SUPORTE", DateTime.MinValue, DateTime.MinValue,
                DateTime.MinValue, DateTime.Now, DateTime.Now,
                (Dictionary<int, List<Veiculo>>)null, (List<UsuarioGrupoControle>)null, (List<UsuarioLinhas>)null, (TipoUsuario)null)
            {
                UsuarioAutenticador = new UsuarioAutenticador(),
                Empresa = new Empresa { Descricao = "PROVIDER DALNOLIA" }
            };
            membership.NivelAcesso = GetNivelAcesso(membership);
            membership.UsuarioAutenticador.VinculoUsuarios = new List<VinculoUsuarios>();

            if (membership.UsuarioAutenticador.VinculoUsuarios != null && membership.UsuarioAutenticador.VinculoUsuarios.Any())
            {

                ConfigurarVinculoGisEyes(membership.UsuarioAutenticador, membership);
                VinculoUsuarios vinculo = membership.UsuarioAutenticador.VinculoUsuarios.First(a => a.Ativo.Equals("T"));
                if (vinculo != null)
                {
                    List<Perfil> perfis = new List<Perfil>
                    {
                        new Perfil() { Tag = 4001 },
                        new Perfil() { Tag = 4002 },
                        new Perfil() { Tag = 4004 },
                        new Perfil() { Tag = 4005 },
                        new Perfil() { Tag = 4006 },
                        new Perfil() { Tag = 4007 }
                    };
                    membership.PermissoesUsuario = perfis;
                }
            }
            else
            {
                // Fixed identity: user 1705 in company 2 with user type 1; Empresa.Codigo and
                // CodigoTipoUsuario are copied from the values just set, so each pair agrees.
                membership.CodigoUsuario = 1705;
                membership.CodigoEmpresa = 2;
                membership.Empresa.Codigo = membership.CodigoEmpresa;
                membership.TipoUsuario = new TipoUsuario { Codigo = 1 };
                membership.CodigoTipoUsuario = membership.TipoUsuario.Codigo;
                membership.PermissoesUsuario = new List<Perfil>();

                List<Veiculo> veiculos = new List<Veiculo>();

                // The bound is exclusive, so vehicles 1 to 149 (149 entries) are listed under
                // operation key 1.
                for (int i = 1; i < 150; i++)
                    veiculos.Add(new Veiculo { Codigo = i });

                membership.VeiculosOperacoes = new Dictionary<int, List<Veiculo>> { { 1, veiculos } };
            }
            return membership;
        }

        /// <summary>
        /// Returns 20 when Gestor is "T", 30 when Supervisor is "T" (Supervisor wins if both are),
        /// and 0 otherwise; null flags count as not set.
        /// </summary>
        private int GetNivelAcesso(UsuarioMembership memUser)
        {
            int nivelAcesso = 0;
            if (memUser.UsuarioAutenticador.Gestor != null && memUser.UsuarioAutenticador.Gestor.Equals("T"))
                nivelAcesso = 20;
            if (memUser.UsuarioAutenticador.Supervisor != null && memUser.UsuarioAutenticador.Supervisor.Equals("T"))
                nivelAcesso = 30;
            return nivelAcesso;
        }

        /// <summary>
        /// Overwrites the member's vehicles, lines, user type, codes and company with those of a
        /// new Usuario with code 1602 and an empty Empresa. It then gives the member a fresh GUID
        /// and empty filters, and, when the user type code has a value, an empty permission list.
        /// </summary>
        public void ConfigurarVinculoGisEyes(UsuarioAutenticador usuarioAutenticador, UsuarioMembership memUser)
        {
            Usuario usuario = new Usuario() { Codigo = 1602 };
            memUser.VeiculosOperacoes = usuario.VeiculosOperacoes;
            memUser.LinhasUsuario = usuario.LinhasUsuario;
            memUser.TipoUsuario = usuario.TipoUsuario;

            Empresa empresa = new Empresa();

            memUser.Empresa = empresa;
            memUser.CodigoUsuario = usuario.Codigo;
            memUser.CodigoTipoUsuario = usuario.CodigoTipoUsuario.Value;

            FiltroUsuario filtroUsuario = new FiltroUsuario();
            FiltroUsuarioVeiculo filtroUsuarioVeiculo = new FiltroUsuarioVeiculo();
            // A new GUID per call, so each configured member gets a distinct Guid.
            UsuarioUrl urlMontada = new UsuarioUrl() { GUID = Guid.NewGuid().ToString() };

            memUser.Guid = urlMontada.GUID;
            memUser.Filtro = filtroUsuario;
            memUser.FiltroVeiculo = filtroUsuarioVeiculo;
            memUser.Empresa = empresa;
            if (usuario.CodigoTipoUsuario.HasValue)
            {
                List<Perfil> perfis = new List<Perfil>();
                memUser.PermissoesUsuario = perfis.ToList();
            }
        }

        #region IProviderAutenticador

        /// <summary>
        /// Each get returns a new empty list and set discards its value, so nothing added through
        /// this property is kept.
        /// </summary>
        public List<IProviderServico> ServicosAutenticador
        {
            get
            {
                return new List<IProviderServico>();
            }

            set
            {
            }
        }

        /// <summary>
        /// Ignores the given service.
        /// </summary>
        public void AgregarServicoAoEfetuarLogin(IProviderServico servico)
        {
        }

        #endregion IProviderAutenticador
    }
}
