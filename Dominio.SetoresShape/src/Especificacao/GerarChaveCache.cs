/*
 * Builds the cache keys for the vehicle grid, either one shared key or a per-code variant of it.
 */
namespace Dominio.SetoresShape.Especificacao
{
    public static class GerarChaveCache
    {
        #region Atributos
        private static string _chaveKeyVeiculosGridSetoresShape = "KEY_VEICULOS_GRID_SETORES_SHAPE";

        #endregion

        public static string GetKeyVeiculosGridSetoresShape()
        {
            return _chaveKeyVeiculosGridSetoresShape;
        }
        /// <summary>
        /// For codigo 42 this yields "KEY_VEICULOS_GRID_SETORES_SHAPE_Codigo_42".
        /// </summary>
        public static string GetKeyVeiculosGridSetoresShape(int codigo)
        {
            return string.Format("{0}_Codigo_{1}", _chaveKeyVeiculosGridSetoresShape, codigo);
        }
    }
}
