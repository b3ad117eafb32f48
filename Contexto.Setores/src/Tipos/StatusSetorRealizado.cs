using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    public enum StatusSetorRealizado
    {
        /// <summary>
        /// Each status is stored or read by its one-letter Description, so letters must stay
        /// unique.
        /// </summary>
        [Description("P")]
        Pendente = 1,

        [Description("H")]
        Homologado = 2,

        [Description("A")]
        Alterado = 3,

        /// <summary>
        /// R - setor realizado conforme o processamento automático
        /// </summary>
        [Description("R")]
        RealizadoConforme = 4,

        /// <summary>
        /// Setor encerrado na aprovação da contestação, o mesmo que homologado.
        /// </summary>
        [Description("H")]
        Encerrada = Homologado
    }
}
