using Contexto.ChatWeb.Entidades;
using Dominio.ChatWeb.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.ChatWeb.Contratos.Aplicacao
{
    /// <summary>
    /// Read contract for the application layer. Here a registration is an int and the unread-count
    /// dictionary has int keys. The data contract uses string for both.
    /// </summary>
    public interface IChatWebConsultaServico : IDisposable
    {
        IEnumerable<Motorista> CarregarMotoristasPorEmpresa(int codigoEmpresa, int take, int skip);
        Conversa CarregarConversaPorMatriculaMotorista(int matricula);
        ConfiguracoesAvisos CarregarConfiguracoesAvisosPorUsuario(int idUsuario);
        IEnumerable<Grupo> CarregarGruposPorEmpresa(int codigoEmpresa, string codigoUsuario);
        IEnumerable<Mensagem> CarregarMensagensPorConversa(int codigoConversa, int take, int skip);
        Dictionary<int, int> CarregarQuantidadeMensagensNaoLidas();
        IEnumerable<Mensagem> CarregarMensagemTodosPorConversa(int codigoConversa);
        TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo);
    }
}
