/*
 * Vehicle entity plus an operation string and a selection flag.
 */
using Contexto.CadastroFormas.Entidades;

namespace Dominio.CadastroFormas.ObjetoValor
{
    public class VeiculoOV : Veiculo
    {
        public string Operacao { get; set; }

        public bool Selecionado { get; set; }
    }
}
