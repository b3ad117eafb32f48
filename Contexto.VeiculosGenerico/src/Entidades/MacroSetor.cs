/*
 * Serializable macro sector with a company code, description, nickname, optional colour and a
 * virtual collection of coordinates.
 */
using System;
using System.Collections.Generic;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class MacroSetor
    {
        public virtual ICollection<MacroSetorCoordenada> Coordenadas { get; set; }
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        public string Apelido { get; set; }
        public int? Cor { get; set; }
        public string Apagado { get; set; }
        public string Garagem { get; set; }
        public string Minerado { get; set; }
        /// <summary>
        /// Checked and Visivel are get-only constants, false and true respectively, so every
        /// instance reports the same values and nothing can change them.
        /// </summary>
        public bool Checked
        {
            get
            {
                return false;
            }
        }

        public bool Visivel
        {
            get
            {
                return true;
            }
        }
		
    }
}
