using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Per-company sector type, with a logical-deletion flag and an external key.
    /// </summary>
    [Serializable]
    public class SetoresTipo
    {
        #region Propriedades

        public int Codigo { get; set; }

        /// <summary>
        ///     Código da empresa
        /// </summary>
        public int CodigoEmpresa { get; set; }

        /// <summary>
        ///     Descrição Do Tipo
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        ///     Apagado
        /// </summary>
        public string Apagado { get; set; }

        /// <summary>
        ///     Chave Estrangeira
        /// </summary>
        public string ChaveEstrangeira { get; set; }

        #endregion
    }
}
