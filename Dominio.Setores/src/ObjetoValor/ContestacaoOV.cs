/*
 * Wraps a Contestacao with display text for its status, the logged-in user and the logged-in
 * company.
 */
using Contexto.Setores.Entidades;

namespace Dominio.Setores.ObjetoValor
{
    public class ContestacaoOV
    {
        public Contestacao Contestacao { get; set; }
        public string DescricaoStatus { get; set; }
        public string UsuarioLogado { get; set; }
        public string EmpresaLogada { get; set; }
    }
}
