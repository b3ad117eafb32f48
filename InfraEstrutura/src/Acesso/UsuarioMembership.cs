/*
 * Adapts an authenticated user record to ASP.NET's MembershipUser so the membership system can
 * carry it. Most properties read and write straight through to one inner UsuarioAutenticado, which
 * is either handed in or created by the long constructor. A few values live only on this object:
 * permissions, company codes and options, access level, the authenticator link and neighbourhood
 * access levels. The vehicle-code and operation-key lists are recomputed on every read, and the
 * line and user-type getters create empty defaults on first read.
 */
using Contexto.Comum;
using Contexto.Comum.Entidades;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using InfraEstrutura.Acesso;
using InfraEstrutura.Seguranca;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;

namespace InfraEstrutura.Acesso
{
    public class UsuarioMembership : MembershipUser, IUsuarioMembership
    {
        /// <summary>
        /// Backing store for every pass-through property; it must be set before any of them is
        /// used, or they throw NullReferenceException.
        /// </summary>
        private UsuarioAutenticado usuario = null;

        private List<NivelAcessoBairro> _NivelAcessoBairros = null;

        public UsuarioAutenticado GetUsuarioBase() => usuario;

        /// <summary>
        /// Keeps the given object by reference, so writes through this wrapper change the caller's
        /// UsuarioAutenticado and its later changes show here.
        /// </summary>
        public UsuarioMembership(UsuarioAutenticado user)
        {
            usuario = user;
        }

        /// <summary>
        /// Standard membership fields go to the base class. The inner record is created first
        /// because every following setter writes into it. Example: name is stored both as the base
        /// user name and as NomeDoUsuario. The TipoUsuario setter also clears Usuarios on the
        /// passed tipoUsuario.
        /// </summary>
        public UsuarioMembership(string providerName, string name, object providerUserKey, string email, string passwordQuestion, string comment, bool isApproved, bool isLockedOut, string nomeCompleto, DateTime creationDate, DateTime lastLoginDate, DateTime lastActivityDate, DateTime lastPasswordChangedDate, DateTime lastLockoutDate, Dictionary<int, List<Veiculo>> veiculosOperacoes, List<UsuarioGrupoControle> usuarioGruposControles, List<UsuarioLinhas> codigosLinhas, TipoUsuario tipoUsuario) : base(providerName, name, providerUserKey, email, passwordQuestion, comment, isApproved, isLockedOut, creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate, lastLockoutDate)
        {
            usuario = new UsuarioAutenticado();
            Filtro = new FiltroUsuario();
            FiltroVeiculo = new FiltroUsuarioVeiculo();
            VeiculosOperacoes = veiculosOperacoes;
            UsuarioGruposControles = usuarioGruposControles;
            LinhasUsuario = codigosLinhas;
            NomeDoUsuario = name;
            NomeCompletoDoUsuario = nomeCompleto;
            TipoUsuario = tipoUsuario;
        }

        public string NomeDoUsuario { get => usuario.NomeDoUsuario; set => usuario.NomeDoUsuario = value; }
        public string NomeCompletoDoUsuario { get => usuario.NomeCompletoDoUsuario; set => usuario.NomeCompletoDoUsuario = value; }
        public int CodigoEmpresa { get; set; }
        public int CodigoEmpresaPlanejamento { get; set; }
        /// <summary>
        /// Returns an empty string instead of throwing when no company is set.
        /// </summary>
        public string DescricaoEmpresa => Empresa != null ? Empresa.Descricao : "";

        public FiltroUsuario Filtro { get => usuario.Filtro; set => usuario.Filtro = value; }
        public Empresa Empresa { get => usuario.Empresa; set => usuario.Empresa = value; }
        public int CodigoUsuario { get => usuario.CodigoUsuario; set => usuario.CodigoUsuario = value; }
        public int CodigoTipoUsuario { get => usuario.CodigoTipoUsuario; set => usuario.CodigoTipoUsuario = value; }
        public string ConnectionID { get => usuario.ConnectionID; set => usuario.ConnectionID = value; }
        public string Guid { get => usuario.Guid; set => usuario.Guid = value; }
        public FiltroUsuarioVeiculo FiltroVeiculo { get => usuario.FiltroVeiculo; set => usuario.FiltroVeiculo = value; }
        public bool IsRestrict { get => usuario.IsRestrict; set => usuario.IsRestrict = value; }
        public Dictionary<int, List<Veiculo>> VeiculosOperacoes { get => usuario.VeiculosOperacoes; set => usuario.VeiculosOperacoes = value; }
        public List<UsuarioGrupoControle> UsuarioGruposControles { get => usuario.UsuarioGruposControles; set => usuario.UsuarioGruposControles = value; }
        /// <summary>
        /// Stored on this object, not in usuario, so a wrapped UsuarioAutenticado does not see it.
        /// </summary>
        public List<Perfil> PermissoesUsuario { get; set; }
        public List<UsuarioLinhas> LinhasUsuario
        {
            // Never returns null: a missing list is replaced by an empty one, and that list is
            // stored back in usuario, so items added to it persist.
            get
            {
                if (usuario.LinhasUsuario == null)
                    usuario.LinhasUsuario = new List<UsuarioLinhas>();
                return usuario.LinhasUsuario;
            }
            set { usuario.LinhasUsuario = value; }
        }

        public TipoUsuario TipoUsuario
        {
            get
            {
                if (usuario.TipoUsuario == null)
                    usuario.TipoUsuario = new TipoUsuario();
                return usuario.TipoUsuario;
            }
            // Clears Usuarios on the caller's TipoUsuario object itself before storing it; null is
            // stored as is, and the getter then creates a default TipoUsuario on the next read.
            set
            {
                if (value != null)
                {
                    value.Usuarios = null;
                }

                usuario.TipoUsuario = value;
            }
        }

        public IEnumerable<AplicativoDalnolia> Aplicativos { get => usuario.Aplicativos; set => usuario.Aplicativos = value; }

        public List<int> ListaVeiculos
        {
            get
            {
                // Flattens every vehicle list and removes repeated codes. Example: {1: [10, 20],
                // 2: [20]} gives [10, 20]. A null dictionary gives an empty list.
                return VeiculosOperacoes != null ? (from v in VeiculosOperacoes.SelectMany(v => v.Value) select v.Codigo).Distinct().ToList() : new List<int>();
            }
        }

        public List<int> ListaOperacoes
        {
            get
            {
                // Example: {1: [...], 2: [...]} gives [1, 2]. A null dictionary gives an empty
                // list.
                return VeiculosOperacoes != null ? (from v in VeiculosOperacoes select v.Key).Distinct().ToList() : new List<int>();
            }
        }

        public List<Empresa> OpcoesEmpresas { get; set; }

        public int? EmpresaAtiva
        {
            get
            {
                // Picks the first option whose Ativa is exactly "T" and returns null when none
                // matches. OpcoesEmpresas must be assigned first, because neither constructor sets
                // it.
                var empresa = OpcoesEmpresas.FirstOrDefault(x => x.Ativa == "T");

                if (empresa == null)
                    return null;

                return empresa.Codigo;
            }
        }

        public bool EmpresaIsNull
        {
            get
            {
                return this.Empresa == null;
            }
        }

        public bool ContemOpcoesEmpresa
        {
            get{
                // Same precondition as EmpresaAtiva: OpcoesEmpresas must be non-null. True when it
                // holds at least one company.
                return OpcoesEmpresas.Any();
            }
        }
        public int NivelAcesso { get; set; }
        public UsuarioAutenticador UsuarioAutenticador { get; set; }

        /// <summary>
        /// Lazily creates an empty list on read, like LinhasUsuario, but it is kept on this object
        /// rather than in usuario.
        /// </summary>
        public List<NivelAcessoBairro> NivelAcessoBairros
        {
            get
            {
                if (_NivelAcessoBairros == null)
                    _NivelAcessoBairros = new List<NivelAcessoBairro>();

                return _NivelAcessoBairros;
            }
            // Null is accepted; the next read then replaces it with a new empty list.
            set
            {
                if(_NivelAcessoBairros == null)
                    _NivelAcessoBairros = new List<NivelAcessoBairro>();
                
                _NivelAcessoBairros = value;
            }
        }

        /// <summary>
        /// Swaps in a new list instead of clearing the old one, so a list a caller already holds
        /// keeps its items.
        /// </summary>
        public void LimparNivelAcessoBairros()
        {
            _NivelAcessoBairros = new List<NivelAcessoBairro>();
        }
    }
}
