using InfraEstrutura.Geral.Mensagens;

namespace Contexto.Setores.Tipos
{
    /// <summary>
    /// Zero and one match the usual boolean storage, so casting from a bit value works directly.
    /// </summary>
    public enum TiposLogicos
    {
        /// <summary>
        /// Valor lógico falso
        /// </summary>
        False = 0,

        /// <summary>
        /// Valor lógico verdadeiro
        /// </summary>
        True = 1,

        /// <summary>
        /// Outros nomes usados para os mesmos valores
        /// </summary>
        Falso = False,
        Verdadeiro = True,
        Nao = False,
        Sim = True,
        NAO = False,
        SIM = True,
        false_ = False
    }
}
