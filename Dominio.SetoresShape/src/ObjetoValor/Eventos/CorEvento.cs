/*
 * Event colours numbered from 1, each carrying a one-letter Description code.
 */
using System.ComponentModel;

namespace Dominio.SetoresShape.ObjetoValor.Eventos
{
    public enum CorEvento
    {
        [Description("A")]
        Amarelo = 1,
        [Description("V")]
        Vermelho = 2,
        [Description("B")]
        Branco = 3
    }
}
