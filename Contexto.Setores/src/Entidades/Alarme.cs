using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Alarme configurado por empresa, tecnologia e operação (ALARMES).
    /// </summary>
    [Serializable]
    public class Alarme
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Modelo { get; set; }
        public string Apagado { get; set; }
        public int CodigoTecnologia { get; set; }
        public int? CodigoOperacoes { get; set; }
    }
}
