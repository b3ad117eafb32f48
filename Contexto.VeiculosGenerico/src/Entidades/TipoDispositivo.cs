/*
 * Serializable device-type definition with a technology code, a description, an Apelido, a
 * position and text fields such as Rastreador, Apagado, Inativo and Identificador.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class TipoDispositivo
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoTecnologia { get; set; }
        public string Descricao { get; set; }
        public string Apelido { get; set; }
        public string Rastreador { get; set; }
        public string Apagado { get; set; }
        public Int32 Posicao { get; set; }
        public string Inativo { get; set; }
        public string Identificador { get; set; }
    }
}
