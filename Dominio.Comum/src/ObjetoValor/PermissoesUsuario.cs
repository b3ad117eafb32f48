/*
 * Wraps a user's list of Perfil entries and exposes one boolean per collection-tool permission.
 * Each property is true when at least one Perfil has a Tag equal to GetHashCode() of the matching
 * PermissoesColeta member. Nothing is cached: every property read scans the whole list again. A
 * null list is replaced by an empty one, so every permission reads false rather than throwing.
 */
using System.Collections.Generic;
using Contexto.Comum.Entidades;
using Dominio.Comum.Enumeradores;

namespace Dominio.Comum.ObjetoValor
{
    public class PermissoesUsuario
    {
        /// <summary>
        /// The list passed in is kept by reference, not copied. Later changes the caller makes to
        /// it change the permissions reported here.
        /// </summary>
        public PermissoesUsuario(List<Perfil> listaUsuario)
        {
            ListaPermissoes = listaUsuario == null ? new List<Perfil>() : listaUsuario;
        }

        /// <summary>
        /// The private setter plus the constructor's null check mean this list is never null after
        /// construction.
        /// </summary>
        private List<Perfil> ListaPermissoes { get; set; }

        /// <summary>
        /// Tag is compared with the enum member's GetHashCode() result. Duplicate profiles with the
        /// same Tag do not matter, because Exists stops at the first match.
        /// </summary>
        public bool PermiteFerramentaAlarmesNotificacao => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.FerramentaAlarmesNotificacao.GetHashCode());
        public bool PermiteFerramentaFiltro => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.FerramentaFiltro.GetHashCode());

        public bool DetalhesPermiteFerramentaContestacao => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.DetalhesFerramentaContestacao.GetHashCode());

        public bool DetalhesPermiteFerramentaCamadas => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.DetalhesFerramentaCamadas.GetHashCode());

        public bool DetalhesVisualizarRotasPlanejadas => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.DetalhesRotasPlanejadas.GetHashCode());
        public bool DetalhesVisualizarRotasCompletas => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.DetalhesRotasCompletas.GetHashCode());
        public bool DetalhesVisualizarViagens => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.DetalhesVisualizarViagens.GetHashCode());
        public bool DetalhesVisualizarPacmans => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.DetalhesVisualizarPacmans.GetHashCode());

        public bool DetalhesVisualizarFerramentaFiltro => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.DetalhesFerramentaFiltro.GetHashCode());
        public bool ContestacaoVisualizarFiltro => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.ContestacaoFerramentaFiltro.GetHashCode());

        public bool ContestacaoDetalhesVisualizarCamadas => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.ContestacaoDetalhesFerramentaCamadas.GetHashCode());
        public bool ContestacaoDetalhesVisualizarContestacao => ListaPermissoes.Exists(p => p.Tag == PermissoesColeta.ContestacaoDetalhesFerramentaContestacao.GetHashCode());
    }
}
