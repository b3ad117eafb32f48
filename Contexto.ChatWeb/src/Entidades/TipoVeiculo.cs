/*
 * Serializable vehicle type per CodigoEmpresa, with a description, an optional Categoria, Apagado
 * as a string and three raw byte-array images, and no logic.
 */
using System;

namespace Contexto.ChatWeb.Entidades
{
    [Serializable]
    public class TipoVeiculo
    {
        #region Propriedades
        
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public string Descricao { get; set; }
        public byte[] Icone { get; set; }
        public byte[] IconeParado { get; set; }
        public byte[] IconeDeslocamento { get; set; }
        public int? Categoria { get; set; }
        
        #endregion Propriedades
    }
}
