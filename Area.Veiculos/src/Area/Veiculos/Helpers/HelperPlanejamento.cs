/*
 * Assigns map colours. Each line code gets a random colour the first time it is asked for, and
 * later calls return that same colour while the process runs. The link and detour lookups return
 * one fixed colour whatever index they receive.
 */
using System.Collections.Generic;

namespace Area.Veiculos.Helpers
{
    using System;

    public class HelperPlanejamento
    {
        private static Dictionary<int, string> LinhasCores = new Dictionary<int, string>();

        public static string GetCorPorLinha(int codigo)
        {
            lock (LinhasCores)
            {
                // The lock also guards the shared Random. Next(0x1000000) gives a value from 0 to
                // 0xFFFFFF, padded to six hex digits, so 255 becomes "#0000FF".
                if (!LinhasCores.ContainsKey(codigo)) LinhasCores.Add(codigo, "#" + string.Format("{0:X6}", random.Next(0x1000000)));
                return LinhasCores[codigo];
            }
        }

        private static Dictionary<int, string> DetalhesLinhasCores = new Dictionary<int, string>();

        private static Dictionary<int, string> DetalhesDesviosCores = new Dictionary<int, string>();

        private static Random random = new Random();

        public static string GetCorPorEnlaceIndice(int indice)
        {
            return "#5570CC";
        }

        public static string GetCorPorDesvioIndice(int indice)
        {
            return "#55707E";
        }
    }
}
