using System;
using System.Linq;
using Contexto.ChatWeb.Entidades;
using Dominio.Geral.Especificacoes;


namespace Dominio.ChatWeb.Especificacao
{
    /// <summary>
    /// Static factory of query specifications for the chat entities. Each method only wraps a
    /// predicate in EspecificacaoDireta, and the caller runs it.
    /// </summary>
    public class EspecificacaoChatWeb
    {
        public static IEspecificacao<Conversa> CarregarConversa(int IdConversa)
        {
            return new EspecificacaoDireta<Contexto.ChatWeb.Entidades.Conversa>(d => d.Codigo == IdConversa);
        }

        public static IEspecificacao<ConfiguracoesAvisos> CarregarConfiguracoesAvisos(int idUsuario)
        {
            return new EspecificacaoDireta<ConfiguracoesAvisos>(d => d.CodigoUsuario == idUsuario);
        }

        public static IEspecificacao<GrupoChat> CarregarGruposPorEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<GrupoChat>(d => d.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<IntegrantesGrupo> CarregarIntegrantesGrupo(int codigoGrupo)
        {
            return new EspecificacaoDireta<IntegrantesGrupo>(d => d.CodigoGrupo == codigoGrupo);
        }

        public static IEspecificacao<Conversa> CarregarConversaPorMatriculaMotoristaTipoConversa(string matricula, string tipo)
        {
            // Identifier and type must both match. CarregarConversaPorMatriculaMotorista filters
            // by identifier alone, so it can return conversations of every type.
            return new EspecificacaoDireta<Conversa>(d => d.Identificador.Equals(matricula) && d.Tipo.Equals(tipo));
        }

        public static IEspecificacao<Conversa> CarregarConversaPorMatriculaMotorista(string matricula)
        {
            return new EspecificacaoDireta<Conversa>(d => d.Identificador == matricula);
        }

        public static IEspecificacao<GrupoChat> CarregarGrupoPorCodigo(int codigo)
        {
            return new EspecificacaoDireta<GrupoChat>(g => g.Codigo.Equals(codigo));
        }

        public static IEspecificacao<Contexto.ChatWeb.Entidades.Mensagem> CarregarMensagensPorConversa(int codigoConversa)
        {
            return new EspecificacaoDireta<Contexto.ChatWeb.Entidades.Mensagem>(d => d.CodigoConversa == codigoConversa);
        }

        public static IEspecificacao<Conversa> CarregarConversaTodosPorEmpresa(int? codigoEmpresa)
        {
            // The company filter is combined with Tipo "T". Conversations of the same company with
            // any other Tipo are not returned.
            return new EspecificacaoDireta<Contexto.ChatWeb.Entidades.Conversa>(d => d.CodigoEmpresa == codigoEmpresa && d.Tipo.Equals("T")); 
        }

        public static IEspecificacao<Contexto.ChatWeb.Entidades.Mensagem> CarregarMensagemTodosPorConversa(int codigoConversa)
        {
            // Only messages whose ParaTodos flag is "T" match. Messages in the same conversation
            // sent to individuals are left out.
            return new EspecificacaoDireta<Contexto.ChatWeb.Entidades.Mensagem>(d => d.CodigoConversa == codigoConversa && d.ParaTodos.Equals("T"));
        }

        public static IEspecificacao<Contexto.ChatWeb.Entidades.TabelaVerticalRepositorio> CarregarCodigosFiscaisPorEmpresaTabelaCampoChave(int codigoTabela, int codigoCampoChave)
        {
            // Rows with Apagado other than "F" are ignored. Table and field must both match.
            return new EspecificacaoDireta<Contexto.ChatWeb.Entidades.TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && s.CodigoCampo == codigoCampoChave);
        }

        public static IEspecificacao<Contexto.ChatWeb.Entidades.TabelaVerticalRepositorio> CarregarDescricaoFiscaisPorEmpresaTabelaCampoChave(int codigoTabela, params int[] codigoCampoRetorno)
        {
            // The field codes come as params. Calling with none passes an empty array, Contains is
            // then false for every row, and nothing matches.
            return new EspecificacaoDireta<Contexto.ChatWeb.Entidades.TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela  && codigoCampoRetorno.Contains(s.CodigoCampo));
        }

        public static IEspecificacao<Contexto.ChatWeb.Entidades.Mensagem> CarregarMensagensNaoLidas(int codigoTipoUsuario)
        {
            // A message counts as unread while none of its Visualizacoes has a DataVisualizacao. A
            // message with no Visualizacoes at all is therefore unread too.
            return new EspecificacaoDireta<Contexto.ChatWeb.Entidades.Mensagem>(d => d.CodigoTipoUsuario == codigoTipoUsuario && !d.Visualizacoes.Any(v => v.DataVisualizacao != null));
        }

        public static IEspecificacao<Contexto.ChatWeb.Entidades.MensagemVisualizacao> CarregarMensagensVisualizacao(int codigoMensagem)
        {
            return new EspecificacaoDireta<Contexto.ChatWeb.Entidades.MensagemVisualizacao>(d => d.CodigoMensagem == codigoMensagem);
        }
    }
}
