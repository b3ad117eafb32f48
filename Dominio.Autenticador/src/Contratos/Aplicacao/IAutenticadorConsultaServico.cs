/*
 * The authenticator's application-level read contract. It looks up users, applications, folders,
 * companies, user links, vehicles, filters and login events by code, login, GUID string or URL.
 * Most members return one entity or an IEnumerable sequence. ValidaLoginUsuario and
 * ProcessoEsqueceuSenha instead return RespostaComando, the result type of the command contract.
 * The service is disposable, and an IEnumerable result can be a deferred sequence, so enumerate it
 * before disposing the service.
 */
using System.Collections.Generic;
using AplicacaoGeral.ObjetoValor.Entidades;
using AplicacaoGeral.ObjetoValor.Geral;
using Dominio.Autenticador.ObjetoValor;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura;
using System;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.Contratos.Aplicacao
{
    public interface IAutenticadorConsultaServico : IDisposable
    {      
        // ReSharper disable once InconsistentNaming
        UsuarioUrl CarregarUsuarioPorGuid(string guid); 
		IEnumerable<AplicativoDalnolia> CarregarAplicativos();
		IEnumerable<AplicativoDalnolia> CarregarAplicativosPorUsuario(int codigoUsuario);
		IEnumerable<AplicativoDalnolia> CarregarAplicativosPorEmpresa(int codigoEmpresa);
		IEnumerable<Usuario> CarregarUsuariosPorEmpresa(int codigoEmpresa);
		IEnumerable<UsuarioAutenticador> CarregarUsuariosAtivos();
		UsuarioAutenticador CarregarUsuario(int codigoUsuario);
		UsuarioAutenticador CarregaUsuarioPorLogin(string login);
		AplicativoDalnolia CarregarAplicativoPorCodigo(int codigo);
        IEnumerable<Empresa> ConsultarEmpresasHostRemoto(string url);
        UsuarioAutenticador CarregarUsuarioAutenticadorPorLoginESenha(string login, string senha);
        UsuarioPastasAplicativosOV CarregarAplicativosPorPasta(int codigoPasta, int codigoUsuario);
        IEnumerable<AplicativoDalnolia> CarregarAplicativosPorAutenticador(int codigoAutenticador, int codigoUsuario);
        PastaAutenticador CarregarPastaPorCodigo(int codigoPasta);
        IEnumerable<AplicativoDalnolia> ImportarAplicativosAutenticador();
        RespostaComando ValidaLoginUsuario(string login, int codigo);
        VinculoUsuarioAplicativo ConsultaGuidPorAplicativo(int codigoUsuario, int codigoAplicativo);
        UsuarioAutenticador ConsultaUsuarioPorGuid(string guidUsuario);
        AcessosUsuarioOV ConsultarAplicativosPorPasta(int codigoPasta);
        
        /// <summary>
        /// Narrows the links by company code, while CarregarVinculoUsuarioTodos below takes only
        /// the user code and has no company filter.
        /// </summary>
        IEnumerable<VinculoUsuarios> CarregarVinculoUsuario(int codigoUsuarioAutenticador, int codigoEmpresa);
        IEnumerable<VinculoUsuarios> CarregarVinculoUsuarioTodos(int codigoUsuarioAutenticador);

        Usuario CarregarUsuarioGisEyesPorLoginESenha(int codigoEmpresa, string nomeUsuario, string senha);

        /// <summary>
        /// Returns a single VinculoUsuarios, unlike the two sequence-returning link lookups above.
        /// </summary>
        VinculoUsuarios CarregarVinculoUsuarioAtivo(int codigoUsuario);

        /// <summary>
        /// isRestrict is a string, not a bool, here and in CarregarUsuarioPorLoginESenha, so
        /// callers pass it as text.
        /// </summary>
        Usuario CarregarUsuarioPorLoginEEmpresa(string username, int codigoEmpresa, string isRestrict);

        /// <summary>
        /// Returns the same shape as CarregarVeiculosPorUsuario on the data cache contract: lists
        /// of Veiculo grouped under int keys.
        /// </summary>
        Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario);
        /// <summary>
        /// It sits on the read contract yet produces a value. The data command contract also has a
        /// GerarGuidUsuario, which takes a GerarGuidUsuarioComando and returns a RespostaComando,
        /// while this one returns the GUID as a string.
        /// </summary>
        string GerarGuidUsuario(int codigoUsuario, int codigoEmpresa);
        UsuarioUrl CarregarUsuarioUrlPorUsuarioEmpresa(int codigoUsuario, int codigoEmpresa);
        Usuario CarregarUsuarioPorCodigo(int codigo);

        FiltroUsuario CarregarFiltroUsuario(int codigoUsuario);
        FiltroUsuarioVeiculo CarregarFiltroUsuarioVeiculo(int codigoUsuario);
        IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao);
        Empresa CarregarEmpresaPorCodigo(int codigo);
        IEnumerable<Perfil> CarregaPermissoesPorTipoUsuario(int codigoTipoUsuario);

        IEnumerable<Empresa> CarregarEmpresas();

        Usuario CarregarUsuarioPorLoginESenha(string nomeUsuario, string senha, int codigoEmpresa, string isRestrict);
        /// <summary>
        /// These two login-event queries have the same names and return types as those on
        /// IAutenticadorConsultaServicoDadosBDCache.
        /// </summary>
        IEnumerable<EventoLogin> BuscarEventosLoginParaSumarizacao();
        IEnumerable<EventoLoginSumarizado> BuscarEventosLoginSumParaContabilizacao();
        IEnumerable<UsuarioDashboard> CarregarUsuariosDashboard();
        /// <summary>
        /// Returns a RespostaComando rather than data, with the same signature as
        /// ProcessoEsqueceuSenha on the data read contract.
        /// </summary>
        RespostaComando ProcessoEsqueceuSenha(string userName);
    }
}
