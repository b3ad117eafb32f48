/*
 * Reads a user's vehicles, control groups, permission profiles and lines, plus login-event
 * summaries, by building specifications from AutenticadorEspecificacao and passing them to
 * _servicoBD. Two Dapper repositories reach other stores: the dashboard's active users, and the
 * authenticator user table for login lookup and password update. The three injected dependencies
 * are shared by all methods, and Dispose releases only the specification service.
 */
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Contratos.Dados;
using Dominio.Autenticador.Especificacao;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Autenticador.Servicos.Dados
{
    public sealed class AutenticadorConsultaServicoDadosBD : IAutenticadorConsultaServicoDadosBDCache
    {
        /// <summary>
        /// Dispose casts this field to IDisposable, so the injected instance must implement that
        /// interface or disposal throws InvalidCastException.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<ContextoComum> _servicoBD;
        /// <summary>
        /// Used only by CarregarUsuariosDashboard to query the dashboard users table.
        /// </summary>
        private readonly IRepositoryDapperDashboard _repositoryDapperMysql;
        private readonly IRepositoryDapper _repositoryDapper;
        public AutenticadorConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoComum> servicoBD, IRepositoryDapperDashboard repositoryDapperMysql, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _repositoryDapperMysql = repositoryDapperMysql;
            _repositoryDapper = repositoryDapper;
        }

        /// <summary>
        /// Groups the user's vehicle links by CodigoOperacao and maps each link to a Veiculo with
        /// code, identifier and plate. For links in operations 1, 1 and 2 the result is {1: [two
        /// vehicles], 2: [one vehicle]}. No matching rows gives an empty dictionary.
        /// </summary>
        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            var especificacao = AutenticadorEspecificacao.CarregarVeiculosPorUsuario(codigoUsuario);
            // The v => v.Veiculo argument requests the related Veiculo with each link, because
            // Placa is read from that navigation below.
            var veiculosUsuarios = _servicoBD.CarregarPorEspecificacoes<Contexto.Comum.Entidades.VeiculosUsuario>(especificacao, v => v.Veiculo)
                .GroupBy(v => v.CodigoOperacao);

            Dictionary<int, List<Veiculo>> dic = new Dictionary<int, List<Veiculo>>();
            List<Veiculo> lista;
            foreach (var item in veiculosUsuarios)
            {
                lista = new List<Veiculo>();
                foreach (Contexto.Comum.Entidades.VeiculosUsuario veiculoUsuario in item)
                {
                    lista.Add(new Veiculo
                    {
                        Codigo = veiculoUsuario.CodigoVeiculo,
                        Identificador = veiculoUsuario.IdentificadorVeiculo,
                        Placa = veiculoUsuario.Veiculo.Placa,
                    });
                }

                dic.Add(item.Key, lista);
            }

            return dic;
        }

        public IEnumerable<Contexto.Comum.Entidades.UsuarioGrupoControle> CarregarGruposControleUsuario(int codigoUsuario)
        {
            return _servicoBD.CarregarPorEspecificacoes<Contexto.Comum.Entidades.UsuarioGrupoControle>(AutenticadorEspecificacao.CarregarUsuarioGruposControles(codigoUsuario));
        }

        public void Dispose()
        {
            ((System.IDisposable)_servicoBD).Dispose();
        }

        /// <summary>
        /// Runs two queries: first the permissions for the user type, then the profiles whose codes
        /// those permissions reference. Repeated CodigoPerfil values are passed on as they are.
        /// </summary>
        public List<Contexto.Comum.Entidades.Perfil> CarregarPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            var especificacao = AutenticadorEspecificacao.CarregarPermissoesPorTipoUsuario(codigoTipoUsuario);
            var listaPermissoes = _servicoBD.CarregarPorEspecificacoes<Contexto.Comum.Entidades.Permissao>(especificacao);
            // When no permission matches, the profile query is skipped and an empty list is
            // returned instead of a lookup with an empty code list.
            if (listaPermissoes.Any())
            {
                var listaPerfis = AutenticadorEspecificacao.CarregarPerfisPorCodigos(listaPermissoes.Select(p => p.CodigoPerfil).ToList());
                var resultado = _servicoBD.CarregarPorEspecificacoes<Contexto.Comum.Entidades.Perfil>(listaPerfis);
                return resultado.ToList();
            }

            return new List<Contexto.Comum.Entidades.Perfil>();
        }

        public IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            var especificacao = AutenticadorEspecificacao.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
            return _servicoBD.CarregarPorEspecificacoes<Contexto.Comum.Entidades.UsuarioLinhas>(especificacao);
        }

        public IEnumerable<EventoLogin> BuscarEventosLoginParaSumarizacao()
        {
            // Always returns an empty list without touching any repository.
            return new List<EventoLogin>();
        }

        public IEnumerable<EventoLoginSumarizado> BuscarEventosLoginSumParaContabilizacao()
        {
            var especificacao = AutenticadorEspecificacao.BuscarEventosLoginSumParaContabilizacao();
            return _servicoBD.CarregarPorEspecificacoes<EventoLoginSumarizado>(especificacao);
        }

        #region Banco de dados do dashboard para conferencia de email antes da troca de senha
        /// <summary>
        /// METODO RESPONSAVEL POR CARREGAR OS USUARIO NO BANCO DE DASHBOARD PARA MOSTRAR A MENSAGEM AMIGAVEL DE RECUPERACAO DE SENHA
        /// </summary>
        public IEnumerable<Contexto.Comum.Entidades.UsuarioDashboard> CarregarUsuariosDashboard()
        {
            // Selects distinct active rows (ATIVO = 'S') with aliases matching UsuarioDashboard's
            // property names, then sorts by Usuario in memory; the sort runs only when the caller
            // enumerates.
            var usuariosDashboard = this._repositoryDapperMysql.GetList<Contexto.Comum.Entidades.UsuarioDashboard>(@"SELECT DISTINCT 
                        USUARIOID as UsuarioID,
                        NOME as Nome,
                        LOGIN as Login,
                        SENHA as Senha,
                        PERFILID as PerfilID,
                        CODIGO_GRUPO as CodigoGrupo,
                        CODIGO_AUTENTICADOR as CodigoAutenticador,
                        MASTER as Master,
                        ATIVO as Ativo
                    FROM users
                    WHERE ATIVO = 'S';").OrderBy(x => x.Usuario);
            return usuariosDashboard;
        }
        #endregion

        #region banco do autenticador
        internal Contexto.Comum.Entidades.UsuarioAutenticador VerificarUsuarioPossuiEmail(string userName)
        {
            var usuario = new UsuarioAutenticador();

            var sql = "SELECT * FROM USUARIOS_AUTENTICADOR WHERE LOGIN = @Login AND APAGADO = 'F'";

            usuario = this._repositoryDapper.GetOne<Contexto.Comum.Entidades.UsuarioAutenticador>(sql, new { Login = userName.ToUpper() });

            return usuario;
        }

        /// <summary>
        /// Overwrites SENHA for the row with the given CODIGO and stores the password upper-cased.
        /// Any exception from Execute becomes false. True means only that Execute did not throw,
        /// even if no row matched.
        /// </summary>
        internal bool GerarNovaSenhaUsuario(int codigo, string senha)
        {
            var sql = "UPDATE USUARIOS_AUTENTICADOR SET SENHA = @Senha WHERE CODIGO = @Codigo";
            try
            {
                this._repositoryDapper.Execute(sql, new { Senha = senha.ToUpper(), Codigo = codigo });
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
