using System.ComponentModel;

namespace Dominio.Setores.Enumeradores
{
    public enum TipoColeta : int
    {
        /// <summary>
        /// The Description codes are short tags for each kind of execution. They must stay unique,
        /// because each one identifies its member.
        /// </summary>
        [Description("DS")]
        Coleta = 0,

        /// <summary>
        /// Indica que a execução do setor foi inserida manualmente.
        /// </summary>
        [Description("DM")]
        Manual = 1,

        /// <summary>
        /// Indica que o veículo está a caminho para realizar essa execução
        /// </summary>
        [Description("DN")]
        Deslocamento = 2
    }
}
