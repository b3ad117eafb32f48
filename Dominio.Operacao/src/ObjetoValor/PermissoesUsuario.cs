/*
 * Answers permission questions for a user from a list of Perfil entries. Each property scans the
 * list on every read. It is true when any entry's Tag equals the GetHashCode of one
 * PermissoesOperacao member, which for an enum is its underlying integer value.
 */
using Contexto.Comum.Entidades;
using Dominio.Operacao.Permissoes.Enumeradores;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    public class PermissoesUsuario
    {
        public PermissoesUsuario(List<Perfil> listaUsuario)
        {
            // A null list is replaced by an empty one, so every permission reads false instead of
            // throwing.
            listaPermissoes = listaUsuario == null ? new List<Perfil>() : listaUsuario;
        }

        List<Perfil> listaPermissoes { get; set; }

        public bool PermiteSelecionarTerminal
        {
            get
            {
                return listaPermissoes.Exists(p => p.Tag == PermissoesOperacao.VisualizarInformacoesTerminal.GetHashCode());
            }
        }

        public bool VisualizarDetalhesFCV
        {
            get
            {
                return listaPermissoes.Exists(p => p.Tag == PermissoesOperacao.DetalhesFCV.GetHashCode());
            }
        }

        public bool VisualizarAlarmes
        {
            get
            {
                return listaPermissoes.Exists(p => p.Tag == PermissoesOperacao.Alarmes.GetHashCode());
            }
        }

        public bool VisualizarInconformidadeTerminal
        {
            get
            {
                return listaPermissoes.Exists(p => p.Tag == PermissoesOperacao.InconformidadeTerminal.GetHashCode());
            }
        }

        public bool VisualizarInconformidadeSinalizador
        {
            get
            {
                // This property matches PermissoesOperacao.SinalizadorTerminal, not a member named
                // after the property.
                return listaPermissoes.Exists(p => p.Tag == PermissoesOperacao.SinalizadorTerminal.GetHashCode());
            }
        }
    }
}
