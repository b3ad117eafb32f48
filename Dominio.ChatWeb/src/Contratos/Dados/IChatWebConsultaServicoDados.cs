using Contexto.ChatWeb.Entidades;
using Dominio.ChatWeb.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.ChatWeb.Contratos.Dados
{
    /// <summary>
    /// Data-layer read contract. It offers more than the application contract: online and invalid
    /// driver sessions and the full conversation list have no counterpart there.
    /// </summary>
    public interface IChatWebConsultaServicoDados : IDisposable
    {
        IEnumerable<Motorista> CarregarMotoristasPorEmpresa(int codigoEmpresa, int take, int skip);
        /// <summary>
        /// The registration is a string here, but the application contract takes an int.
        /// </summary>
        Conversa CarregarConversaPorMatriculaMotorista(string matricula);
        ConfiguracoesAvisos CarregarConfiguracoesAvisosPorUsuario(int idUsuario);
        IEnumerable<Grupo> CarregarGruposPorEmpresa(int codigoEmpresa, string codigoUsuario);
        IEnumerable<Mensagem> CarregarMensagensPorConversa(int codigoConversa, int take, int skip);
        /// <summary>
        /// Keys are strings here. The application contract returns int keys.
        /// </summary>
        Dictionary<string, int> CarregarQuantidadeMensagensNaoLidas();
        IEnumerable<Mensagem> CarregarMensagemTodosPorConversa(int codigoConversa);
        IEnumerable<Sessao> CarregarMotoristasOnline(int codigoEmpresa);
        IEnumerable<Sessao> CarregarMotoristasInvalido(int codigoEmpresa);
        TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo);
        IEnumerable<Conversa> CarregarConversas();
    }
}
