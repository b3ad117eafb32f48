/*
 * Hands out hex color strings for drawing: each line code gets a random color that is kept for the
 * life of the process, while the link and detour methods return one fixed color for any index.
 */
using Dominio.Operacao.ObjetoValor;
using System.Collections.Generic;
using System;
using System.Web;

namespace Area.Operacao.Helpers
{
    public class HelperPlanejamento
    {
        private static Dictionary<int, string> LinhasCores = new Dictionary<int, string>();
        private static Dictionary<int, string> DetalhesLinhasCores = new Dictionary<int, string>();
        private static Dictionary<int, string> DetalhesDesviosCores = new Dictionary<int, string>();
        private static Random random = new Random();

        public static string GetCorPorLinha(int codigo)
        {
            lock (LinhasCores)
            {
                // The check and the add run under one lock, so concurrent first calls for a code
                // share one color; random.Next(0x1000000) gives 0 to 0xFFFFFF, written as six hex
                // digits, e.g. 255 becomes #0000FF.
                if (!LinhasCores.ContainsKey(codigo))
                    LinhasCores.Add(codigo, String.Format("#{0:X6}", random.Next(0x1000000)));

                return LinhasCores[codigo];
            }
        }

        public static string GetCorPorEnlaceIndice(int indice)
        {
            return "#" + "5570CC";
        }

        public static string GetCorPorDesvioIndice(int indice)
        {
            return "#" + "55707E";
        }
    }
}
