/*
 * Lookups keyed by user, user-type or link code, plus the login-event batches awaiting
 * summarization or counting. IAutenticadorConsultaServicoDados extends this interface, so every
 * implementation of it must also provide these members.
 */
using System;
using System.Collections.Generic;
using AplicacaoGeral.ObjetoValor.Entidades;
using AplicacaoGeral.ObjetoValor.Geral;
using Dominio.Comum.ObjetoValor;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.Contratos.Dados
{
	public interface IAutenticadorConsultaServicoDadosBDCache : IDisposable
	{
        /// <summary>
        /// Returns lists of Veiculo grouped under int keys in a Dictionary.
        /// </summary>
        Dictionary<int, List<Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario);
        List<Perfil> CarregarPermissoesPorTipoUsuario(int codigoTipoUsuario);
        IEnumerable<UsuarioGrupoControle> CarregarGruposControleUsuario(int codigoUsuario);
        IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao);
        IEnumerable<EventoLogin> BuscarEventosLoginParaSumarizacao();
        IEnumerable<EventoLoginSumarizado> BuscarEventosLoginSumParaContabilizacao();
    }
}
