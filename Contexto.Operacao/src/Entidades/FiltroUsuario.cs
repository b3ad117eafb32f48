using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class FiltroUsuario
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public string Terminais { get; set; }
        public string Linhas { get; set; }
        public string LinhasOrigens { get; set; }
        public string Veiculos { get; set; }
        public string Tabelas { get; set; }
        public string TiposAlarmes { get; set; }
        public string StatusFcv { get; set; }
        public string StatusAlarme { get; set; }
        public DateTime? DataHora { get; set; }
        public string Motoristas { get; set; }
        public string Operacoes { get; set; }
        public string EstadosFCVAtiva { get; set; }
        public string EstadosFCVFinalizada { get; set; }
        public string EstadosFCVInativa { get; set; }
        /// <summary>
        /// Not persisted: EF neither reads nor writes it, so a reloaded filter has it null.
        /// </summary>
        [NotMapped]
        public string Ordenacao { get; set; }

        public virtual Usuario Usuario { get; set; }
        /// <summary>
        /// Also not persisted; after a load it is null until code fills it.
        /// </summary>
        [NotMapped]
        public List<int> LinhasUsuario { get; set; }
    }
}
