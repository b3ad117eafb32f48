using System.Diagnostics.CodeAnalysis;

namespace Contexto.RD.Tipos
{
    /// <summary>
    /// Tipos lógicos de verdadeiro e falso representados numericamente.
    /// </summary>
    [SuppressMessage("Microsoft.MSInternal", "CA904:DeclareTypesInMicrosoftOrSystemNamespace", Justification = "<Pendente>")]
    public enum TiposLogicos
    {
        /// <summary>
        /// Valor to tipo lógico = false
        /// </summary>
        False = 0,

        /// <summary>
        /// Valor to tipo lógico = true
        /// </summary>
        True = 1,

        /// <summary>
        /// Outros nomes usados para os mesmos valores
        /// </summary>
        F = False,
        T = True,
        Falso = False,
        Verdadeiro = True,
        Nao = False,
        Sim = True
    }
}
