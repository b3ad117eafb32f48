/*
 * Holds one Sensores object per company code in a lazily created singleton; SetSensoresEmpresa
 * stores or replaces an entry and GetSensoresEmpresa reads it back.
 */
using Dominio.VeiculosGenerico.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.Helpers
{
    public class HelperSensores
    {
        private static HelperSensores instance = null;
        private static object _lock = new object();

        private Dictionary<int, Sensores> _sensoresEmpresa;

        public static HelperSensores Instance
        {
            get
            {
                // Creation runs under _lock, so concurrent first calls all receive the same
                // instance.
                lock (_lock)
                {
                    if (instance == null)
                        instance = new HelperSensores();

                    return instance;
                }
            }
        }

        private HelperSensores()
        {
            _sensoresEmpresa = new Dictionary<int, Sensores>();
        }

        public void SetSensoresEmpresa(int codigoEmpresa, Sensores sensores)
        {
            // A later call for the same company replaces the earlier object, so the last write
            // wins.
            if (_sensoresEmpresa.ContainsKey(codigoEmpresa))
                _sensoresEmpresa[codigoEmpresa] = sensores;
            else
                _sensoresEmpresa.Add(codigoEmpresa, sensores);
        }

        public Sensores GetSensoresEmpresa(int codigoEmpresa)
        {
            if (_sensoresEmpresa.ContainsKey(codigoEmpresa))
                return _sensoresEmpresa[codigoEmpresa];

            // Unknown company codes give null rather than throwing.
            return null;
        }
    }
}
