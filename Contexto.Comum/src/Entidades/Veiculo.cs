/*
 * Vehicle record with identifier, plate, type and string flags, scoped to an empresa.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Comum.Entidades
{
    public class Veiculo
    {
        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public int CodigoTipo { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Cadeirante { get; set; }
        public string Descricao { get; set; }
        public string Placa { get; set; }

        /// <summary>
        /// Virtual, so a proxy-generating mapper can override it. It is null on a new instance
        /// until assigned or loaded.
        /// </summary>
        public virtual ICollection<VeiculosUsuario> VeiculosUsuario { get; set; }
    }
}
