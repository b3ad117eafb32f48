namespace Dominio.ChatWeb.Enumeradores
{
    /// <summary>
    /// Enumerador que contém os campos da vertical de Motorista
    /// </summary>
    public enum TabVerMotoristaCampos
    {
        /// <summary>
        /// The field name of the driver vertical lives in each Description, not in the member name,
        /// so renaming a member does not change it.
        /// </summary>
        [System.ComponentModel.Description("CPO_CODIGO")]
        Codigo = 0,

        [System.ComponentModel.Description("CPO_CRACHA")]
        Cracha = 1,

        [System.ComponentModel.Description("CPO_APAGADO")]
        Apagado = 2,

        [System.ComponentModel.Description("CPO_STATUS")]
        Status = 3,

        [System.ComponentModel.Description("CPO_NOME")]
        Nome = 4,

        [System.ComponentModel.Description("CPO_MINERADO")]
        Minerado = 5,

        [System.ComponentModel.Description("CPO_MATRICULA")]
        Matricula = 6,

        [System.ComponentModel.Description("CPO_RFID")]
        Rfid = 7,
    }
}
