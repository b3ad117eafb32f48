using System.Web.Mvc;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.ObjetoValor;

namespace Area.VeiculosGenerico.Models
{
    /// <summary>
    /// A name and value pair used as an alarm filter.
    /// </summary>
    public class FiltroAlarmeModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FiltroAlarmeModel"/> class.
        /// </summary>
        public FiltroAlarmeModel()
        {
            // Both start empty rather than null, so a new instance can be read without null
            // checks.
            Name = string.Empty;
            Value = string.Empty;
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value> The Name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
        /// <value> The Value.</value>
        public string Value { get; set; }
    }
}
