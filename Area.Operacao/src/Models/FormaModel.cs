using Contexto.Operacao.Entidades;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Area.Operacao.Models
{
    /// <summary>
    /// Every member reads through _forma.Forma. A missing centre reads as 0, which cannot be told
    /// apart from a real zero coordinate.
    /// </summary>
    public class FormaModel
    {
        private LinhaTerminalForma _forma;
        private List<CoordenadaModel> coordenadas;
        public FormaModel(LinhaTerminalForma forma)
        {
            _forma = forma;
        }

        /// <summary>
        /// Codigo da forma
        /// </summary>
        public int Codigo
        {
            get { return _forma.Forma.Codigo; }
        }

        /// <summary>
        /// Cor da forma
        /// </summary>
        public string Cor
        {
            get { return _forma.Forma.Cor; }
        }

        /// <summary>
        /// Tipo
        /// 0 - Perímetro
        /// 1 - Ilha
        /// </summary>
        public int Tipo
        {
            get { return _forma.Forma.Tipo; }
        }

        /// <summary>
        /// Latitude do centro da região
        /// </summary>
        public double CentroLatitude
        {
            //Converte o inteiro vindo do banco para Double
            get { return _forma.Forma.CentroLatitude.HasValue ? (double)_forma.Forma.CentroLatitude.Value / 1000000d : 0; }
        }

        /// <summary>
        /// Longitude do centro da região
        /// </summary>
        public double CentroLongitude
        {
            //Converte o inteiro vindo do banco para Double
            get { return _forma.Forma.CentroLongitude.HasValue ? (double)_forma.Forma.CentroLongitude.Value / 1000000d : 0; }
        }

        /// <summary>
        /// Raio da região em metros
        /// </summary>
        public int? Raio
        {
            // Passed through unconverted, unlike the centre values, and may be null.
            get { return _forma.Forma.Raio; }
        }

        /// <summary>
        /// Coordenadas que formam um perímetro, que deve vir ordenado
        /// </summary>
        public List<CoordenadaModel> Coordenadas
        {
            get
            {
                // Built once on first read and then cached, so later changes to the entity's
                // coordinates are not reflected. The order is taken from the entity as is and is
                // not sorted here.
                if (coordenadas == null)
                {
                    coordenadas = new List<CoordenadaModel>();
                    coordenadas.AddRange(_forma.Forma.Coordenadas.Select(c => new CoordenadaModel(c)));
                }

                return coordenadas;
            }
        }
    }
}
