/*
 * Builds ready-made query predicates ("specifications") for the entities of an authentication
 * domain: applications, users, user–application links, folders, companies, user links, URLs,
 * filters, permissions and login events. Every method is static, keeps no state and returns a new
 * specification object, so callers can ask for one and pass it to whatever evaluates it against a
 * data source. Most methods wrap a single lambda in EspecificacaoDireta. Several start from
 * VerdadeiroEspecificacao and AND further conditions onto it with &=, sometimes adding a condition
 * only when an argument is meaningful. Many predicates also require the text flag Apagado to equal
 * "F".
 */
using Contexto.Comum.Entidades;
using Contexto.Comum.Tipos;
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Autenticador.Especificacao
{
    /// <summary>
    /// Static factory methods only; no instance members are used, so the class is used through its
    /// type name.
    /// </summary>
    public class AutenticadorEspecificacao
    {
        /// <summary>
        /// Wraps no condition, so it is meant to select every AplicativoDalnolia rather than filter
        /// by any field.
        /// </summary>
        public static IEspecificacao<AplicativoDalnolia> CarregarAplicativos()
        {
            return new VerdadeiroEspecificacao<AplicativoDalnolia>();
        }

        public static IEspecificacao<UsuarioAplicativos> CarregarUsuarioAplicativosPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<UsuarioAplicativos>(u => u.CodigoUsuario == codigoUsuario);
        }

        /// <summary>
        /// Membership test against the caller's collection; an empty collection matches nothing,
        /// and apps are further restricted to Apagado equal to "F".
        /// </summary>
        public static IEspecificacao<AplicativoDalnolia> CarregarAplicativosPorCodigo(IEnumerable<int> codigoAplicativo)
        {
            return new EspecificacaoDireta<AplicativoDalnolia>(a => codigoAplicativo.Contains(a.Codigo) && a.Apagado.Equals("F"));
        }

        public static IEspecificacao<AplicativoDalnolia> CarregarAplicativosPorEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<AplicativoDalnolia>(e => e.Apagado.Equals("F"));
        }

        /// <summary>
        /// Matches EmpresaMapa rows by company code alone, with no Apagado check.
        /// </summary>
        public static IEspecificacao<EmpresaMapa> CarregarEmpresaMapa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<EmpresaMapa>(e => e.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<AplicativoDalnolia> CarregarAplicativosPorAplicativo(int codigoAplicativo)
        {
            return new EspecificacaoDireta<AplicativoDalnolia>(e => e.Codigo == codigoAplicativo);
        }

        /// <summary>
        /// Both conditions must hold: the user belongs to the given company and has Apagado equal
        /// to "F".
        /// </summary>
        public static IEspecificacao<Usuario> CarregarUsuariosPorEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Usuario>(e => e.CodigoEmpresa == codigoEmpresa && e.Apagado == "F");
        }

        public static IEspecificacao<UsuarioAplicativos> CarregarVinculosPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<UsuarioAplicativos>(e => e.CodigoUsuario == codigoUsuario);
        }

        /// <summary>
        /// Both flags are text: PermitirTodosUsuarios must be "T" and Apagado must be "F".
        /// </summary>
        public static IEspecificacao<AplicativoDalnolia> CarregarAplicativosPermitidosTodosUsuarios()
        {
            return new EspecificacaoDireta<AplicativoDalnolia>(u => u.PermitirTodosUsuarios.Equals("T") && u.Apagado.Equals("F"));
        }

        /// <summary>
        /// Matches on Codigo only, so a user is returned whatever its Apagado flag is.
        /// </summary>
        public static IEspecificacao<UsuarioAutenticador> CarregarUsuarioPorCodigo(int codigoUsuario)
        {
            return new EspecificacaoDireta<UsuarioAutenticador>(u => u.Codigo == codigoUsuario);
        }

        public static IEspecificacao<AplicativoDalnolia> CarregarAplicativoPorCodigo(int codigo)
        {
            return new EspecificacaoDireta<AplicativoDalnolia>(u => u.Codigo == codigo && u.Apagado.Equals("F"));
        }

        /// <summary>
        /// Keeps companies with Apagado "F" whose Apelido does not contain the fixed marker text in
        /// the literal.
        /// </summary>
        public static IEspecificacao<Empresa> CarregarEmpresas()
        {
            return new EspecificacaoDireta<Empresa>(u => u.Apagado.Equals("F") && !u.Apelido.Contains("CTVOICER"));
        }

        /// <summary>
        /// Selects users by flag only; no company or code restriction is applied.
        /// </summary>
        public static IEspecificacao<UsuarioAutenticador> CarregarUsuariosAtivos()
        {
            return new EspecificacaoDireta<UsuarioAutenticador>(e => e.Apagado == "F");
        }

        public static IEspecificacao<UsuarioAutenticador> CarregarUsuarioPorEmail(string email)
        {
            return new EspecificacaoDireta<UsuarioAutenticador>(u => u.Email.ToUpper().Equals(email.ToUpper()) && u.Apagado.Equals("F"));
        }

        /// <summary>
        /// Login and Senha must both equal the given values exactly, together with Apagado "F".
        /// </summary>
        public static IEspecificacao<UsuarioAutenticador> CarregarUsuarioPorLoginSenha(string login, string senha)
        {
            return new EspecificacaoDireta<UsuarioAutenticador>(e => e.Login.Equals(login) && e.Senha.Equals(senha) && e.Apagado.Equals("F"));
        }

        /// <summary>
        /// Links one application and one user; both codes must match on the same UsuarioAplicativos
        /// row.
        /// </summary>
        public static IEspecificacao<UsuarioAplicativos> CarregarAplicativoPorCodigoEUsuario(int codigoAplicativo, int codigoUsuario)
        {
            return new EspecificacaoDireta<UsuarioAplicativos>(e => e.CodigoAplicativo == codigoAplicativo && e.CodigoUsuario == codigoUsuario);
        }

        /// <summary>
        /// Filters through the linked AplicativoDalnolia navigation property, so a link is kept
        /// only when its application has Apagado "F".
        /// </summary>
        public static IEspecificacao<UsuarioAplicativos> CarregarAplicativosPorPasta(int codigoPasta, int codigoUsuario) 
        {
            return new EspecificacaoDireta<UsuarioAplicativos>(e => e.CodigoPastaAutenticador.Equals(codigoPasta) && e.CodigoUsuario.Equals(codigoUsuario) && e.AplicativoDalnolia.Apagado.Equals("F"));
        }

        /// <summary>
        /// Same application flag check as the folder-and-user variant, but returns the links of
        /// every user in the folder.
        /// </summary>
        public static IEspecificacao<UsuarioAplicativos> CarregarAplicativosPorCodigoPasta(int codigoPasta)
        {
            return new EspecificacaoDireta<UsuarioAplicativos>(e => e.CodigoPastaAutenticador == codigoPasta && e.AplicativoDalnolia.Apagado.Equals("F"));
        }

        /// <summary>
        /// Selects a user's links whose application was imported from the given authenticator,
        /// using the application's CodigoAutenticadorImportacao.
        /// </summary>
        public static IEspecificacao<UsuarioAplicativos> CarregarAplicativosPorAutenticador(int codigoAutenticador, int codigoUsuario)
        {
            return new EspecificacaoDireta<UsuarioAplicativos>(e => e.CodigoUsuario == codigoUsuario && e.AplicativoDalnolia.CodigoAutenticadorImportacao == codigoAutenticador && e.AplicativoDalnolia.Apagado == "F");
        }

        /// <summary>
        /// Exact match on the folder's own Codigo.
        /// </summary>
        public static IEspecificacao<PastaAutenticador> CarregarPastaPorCodigo(int codigoPasta)
        {
            return new EspecificacaoDireta<PastaAutenticador>(x => x.Codigo.Equals(codigoPasta));
        }
        /// <summary>
        /// Direct children only: rows whose CodigoPastaPai equals the given code, not deeper
        /// descendants.
        /// </summary>
        public static IEspecificacao<PastaAutenticador> CarregarPastasFilhas(int codigoPasta)
        {
            return new EspecificacaoDireta<PastaAutenticador>(x => x.CodigoPastaPai == codigoPasta);
        }

        /// <summary>
        /// Identifies one imported application by the pair (importing authenticator, external
        /// code); no Apagado check is applied.
        /// </summary>
        public static IEspecificacao<AplicativoDalnolia> CarregarAplicativoPorCodigoAutenticadorExterno(int codigoAutenticadorPai, int codigoAutenticadorExterno)
        {
            return new EspecificacaoDireta<AplicativoDalnolia>(a => a.CodigoAutenticadorImportacao == codigoAutenticadorPai && a.CodigoAutenticadorExterno == codigoAutenticadorExterno);
        }

        /// <summary>
        /// Selects apps of the given importing authenticator whose external code is not in the
        /// list; with an empty list every app of that authenticator matches.
        /// </summary>
        public static IEspecificacao<AplicativoDalnolia> CarregarAplicativoPorCodigoAutenticadorExternoExclusao(int codigoAutenticadorPai, List<int> codigosExternos)
        {
            return new EspecificacaoDireta<AplicativoDalnolia>(a => a.CodigoAutenticadorImportacao == codigoAutenticadorPai && !codigosExternos.Contains((int)a.CodigoAutenticadorExterno));
        }

        /// <summary>
        /// Requires both Apagado and Autenticador to equal "F" and CodigoAutenticadorImportacao to
        /// be null, i.e. apps that did not come from an import.
        /// </summary>
        public static IEspecificacao<AplicativoDalnolia> ImportarAplicativosAutenticadorExterno()
        {
            return new EspecificacaoDireta<AplicativoDalnolia>(a =>
                a.Apagado.Equals("F") && a.Autenticador.Equals("F") && a.CodigoAutenticadorImportacao == null);
        }

        /// <summary>
        /// Login must match exactly and Apagado must be "F"; no password is involved.
        /// </summary>
        public static IEspecificacao<UsuarioAutenticador> CarregarUsuarioPorLogin(string login)
        {
            return new EspecificacaoDireta<UsuarioAutenticador>(u => u.Login.Equals(login) && u.Apagado.Equals("F"));
        }

        /// <summary>
        /// Matches the VinculoUsuarioAplicativo row for one user and one application.
        /// </summary>
        public static IEspecificacao<VinculoUsuarioAplicativo> CarregarGuidPorAplicativo(int codigoUsuario, int codigoAplicativo)
        {
            return new EspecificacaoDireta<VinculoUsuarioAplicativo>(u => u.CodigoUsuario == codigoUsuario && u.CodigoAplicativo == codigoAplicativo);
        }

        /// <summary>
        /// Matches on the Guid text only; no Apagado condition.
        /// </summary>
        public static IEspecificacao<UsuarioAutenticador> CarregarUsuarioPorGuid(string guidUsuario)
        {
            return new EspecificacaoDireta<UsuarioAutenticador>(u => u.Guid.Equals(guidUsuario));
        }

        /// <summary>
        /// Reaches the company through the UsuarioGis navigation property, so only links to a GIS
        /// user of that company match.
        /// </summary>
        public static IEspecificacao<VinculoUsuarios> CarregarVinculoUsuario(int codigoUsuarioAutenticador, int codigoEmpresa)
        {
            return new EspecificacaoDireta<VinculoUsuarios>(x => x.CodigoUsuarioAutenticador == codigoUsuarioAutenticador
                                                                                                && x.UsuarioGis.CodigoEmpresa == codigoEmpresa);
        }
        /// <summary>
        /// Overload without company: every link of the authenticator user matches.
        /// </summary>
        public static IEspecificacao<VinculoUsuarios> CarregarVinculoUsuario(int codigoUsuarioAutenticador)
        {
            return new EspecificacaoDireta<VinculoUsuarios>(x => x.CodigoUsuarioAutenticador == codigoUsuarioAutenticador);
        }

        /// <summary>
        /// Conditions are ANDed one by one onto an initial VerdadeiroEspecificacao; a user must
        /// match name, password, company and Apagado "F" at once.
        /// </summary>
        public static IEspecificacao<Usuario> CarregarGisPorLoginESenha(string nomeUsuario, string senha, int codigoEmpresa, bool p)
        {
            Especificacao<Usuario> espec = new VerdadeiroEspecificacao<Usuario>();
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.Nome.Equals(nomeUsuario));
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.Senha.Equals(senha));
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.CodigoEmpresa == codigoEmpresa);
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.Apagado.Equals("F"));

            return espec;
        }

        /// <summary>
        /// Keeps only links whose Ativo flag equals "T".
        /// </summary>
        public static IEspecificacao<VinculoUsuarios> CarregarVinculosPorCodigoUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<VinculoUsuarios>(x => x.CodigoUsuarioAutenticador == codigoUsuario && x.Ativo.Equals("T"));
        }

        /// <summary>
        /// Exact match on the link's own Codigo.
        /// </summary>
        public static IEspecificacao<VinculoUsuarios> CarregarVinculosPorCodigo(int codigo)
        {
            return new EspecificacaoDireta<VinculoUsuarios>(x => x.Codigo == codigo);
        }
        /// <summary>
        /// Both sides of the link must match: the GIS user code and the authenticator user code.
        /// </summary>
        public static IEspecificacao<VinculoUsuarios> CarregarUsuarioAutenticadorGis(int usuarioGis, int usuarioAutenticador)
        {
            return new EspecificacaoDireta<VinculoUsuarios>(x => x.CodigoUsuarioGis == usuarioGis
                                                                                               && x.CodigoUsuarioAutenticador == usuarioAutenticador);
        }

        /// <summary>
        /// Starts unrestricted and adds the GUID condition only when a value is given.
        /// </summary>
        public static IEspecificacao<UsuarioUrl> CarregarPorGuid(string guid)
        {
            Especificacao<UsuarioUrl> espec = new VerdadeiroEspecificacao<UsuarioUrl>();

            // A null, empty or whitespace-only guid adds no condition, so the result matches every
            // UsuarioUrl; "abc" matches only rows whose GUID equals "abc".
            if (!string.IsNullOrWhiteSpace(guid))
                espec &= new EspecificacaoDireta<UsuarioUrl>(lt => lt.GUID.Equals(guid));
            return espec;
        }

        /// <summary>
        /// Returns the concrete Especificacao type rather than the interface; conditions are name,
        /// IsRestrict value, company and Apagado "F", all ANDed.
        /// </summary>
        public static Especificacao<Usuario> CarregarPorLoginEEmpresa(string username, int codigoEmpresa, string isRestrict)
        {
            Especificacao<Usuario> espec = new VerdadeiroEspecificacao<Usuario>();
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.Nome.Equals(username));
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.IsRestrict.Equals(isRestrict));
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.CodigoEmpresa == codigoEmpresa);
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.Apagado.Equals("F"));

            return espec;
        }

        /// <summary>
        /// Starts from the user condition rather than from VerdadeiroEspecificacao, then ANDs the
        /// company condition; both codes must match.
        /// </summary>
        public static IEspecificacao<UsuarioUrl> CarregarPorUsuario(int codigoUsuario, int codigoEmpresa)
        {
            Especificacao<UsuarioUrl> espec = new EspecificacaoDireta<UsuarioUrl>(lt => lt.CodigoUsuario.Equals(codigoUsuario));
            espec &= new EspecificacaoDireta<UsuarioUrl>(lt => lt.CodigoEmpresa.Equals(codigoEmpresa));
            return espec;
        }

        public static IEspecificacao<Usuario> CarregarPorUsuarioPorCodigo(int codigo)
        {
            return new EspecificacaoDireta<Usuario>(u => u.Codigo == codigo);
        }

        /// <summary>
        /// The value returned is the single CodigoUsuario predicate assigned on the next line.
        /// </summary>
        public static IEspecificacao<FiltroUsuario> CarregarFiltroUsuarioPorUsuario(int codigoUsuario)
        {
            Especificacao<FiltroUsuario> espec = new VerdadeiroEspecificacao<FiltroUsuario>();
            espec = new EspecificacaoDireta<FiltroUsuario>(id => id.CodigoUsuario == codigoUsuario);

            return espec;
        }

        /// <summary>
        /// Selects every vehicle filter row of the user.
        /// </summary>
        public static IEspecificacao<FiltroUsuarioVeiculo> CarregarFiltroUsuarioVeiculoPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<FiltroUsuarioVeiculo>(id => id.CodigoUsuario == codigoUsuario);
        }

        /// <summary>
        /// Starts unrestricted; the code condition is added only for positive codes.
        /// </summary>
        public static IEspecificacao<Empresa> CarregarEmpresaPorCodigo(int codigo)
        {
            Especificacao<Empresa> espec = new VerdadeiroEspecificacao<Empresa>();

            // With codigo 0 or negative no condition is added and every Empresa matches; with 7
            // only the company whose Codigo is 7 matches.
            if (codigo > 0)
                espec &= new EspecificacaoDireta<Empresa>(lt => lt.Codigo.Equals(codigo));

            return espec;
        }

        /// <summary>
        /// Like the login-and-company search but with the password added, so five conditions must
        /// hold together.
        /// </summary>
        public static IEspecificacao<Usuario> CarregarPorLoginESenha(string nomeUsuario, string senha, int codigoEmpresa, string isRestrict)
        {
            Especificacao<Usuario> espec = new VerdadeiroEspecificacao<Usuario>();
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.Nome.Equals(nomeUsuario));
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.Senha.Equals(senha));
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.IsRestrict.Equals(isRestrict));
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.CodigoEmpresa == codigoEmpresa);
            espec &= new EspecificacaoDireta<Usuario>(lt => lt.Apagado.Equals("F"));

            return espec;
        }

        public static IEspecificacao<VeiculosUsuario> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<VeiculosUsuario>(fd => fd.CodigoUsuario == codigoUsuario);
        }

        /// <summary>
        /// Selects all control-group rows of the user, with no flag check.
        /// </summary>
        public static IEspecificacao<UsuarioGrupoControle> CarregarUsuarioGruposControles(int codigoUsuario)
        {
            return new EspecificacaoDireta<UsuarioGrupoControle>(x => x.CodigoUsuario == codigoUsuario);
        }

        public static IEspecificacao<Permissao> CarregarPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            Especificacao<Permissao> espec = new VerdadeiroEspecificacao<Permissao>();
            // Keeps permissions of the given user type whose related Perfil has Web equal to "T";
            // the null test runs first, so a null Web never reaches the equality.
            espec &= new EspecificacaoDireta<Permissao>(t => t.CodigoTipoUsuario.Equals(codigoTipoUsuario) && (t.Perfil.Web != null && t.Perfil.Web == "T"));

            return espec;
        }

        /// <summary>
        /// Membership test against the list; an empty list matches no profile.
        /// </summary>
        public static IEspecificacao<Perfil> CarregarPerfisPorCodigos(List<int> codigosPerfis)
        {
            return new EspecificacaoDireta<Perfil>(lt => codigosPerfis.Contains(lt.Codigo));
        }

        /// <summary>
        /// Both the user code and the link code must match on the same UsuarioLinhas row.
        /// </summary>
        public static IEspecificacao<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            return new EspecificacaoDireta<UsuarioLinhas>(ul => ul.CodigoUsuario == codigoUsuario && ul.CodigoVinculacao == codigoVinculacao);
        }

        ///<summary>
        ///Busca os eventos de login para sumarizar
        ///</summary>
        public static IEspecificacao<EventoLogin> BuscarEventosLoginParaSumarizacao()
        {
            // Compares against TiposLogicos.False instead of a text literal, selecting events not
            // yet summarized.
            return new EspecificacaoDireta<EventoLogin>(ul => ul.Sumarizado == TiposLogicos.False);
        }

        /// <summary>
        /// Same rule one level up: summarized rows whose own Sumarizado flag is still
        /// TiposLogicos.False are the ones selected for counting.
        /// </summary>
        public static IEspecificacao<EventoLoginSumarizado> BuscarEventosLoginSumParaContabilizacao()
        {
            return new EspecificacaoDireta<EventoLoginSumarizado>(ul => ul.Sumarizado == TiposLogicos.False);
        }
    }
}
