/*
 * Holds three group codes as strings, one per level: FILHO, PAI and AVO.
 */
namespace Dominio.Terminais.ObjetoValor
{
    public class CodigoGruposLinhasTerminal
    {
        public string CODIGO_GRUPO_FILHO { get; set; }
        public string CODIGO_GRUPO_PAI { get; set; }
        public string CODIGO_GRUPO_AVO { get; set; }
    }
}
