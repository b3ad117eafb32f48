using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class Linha
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Spelled with a lowercase "e", unlike CodigoEmpresa elsewhere; queries must use this
        /// exact name.
        /// </summary>
        public int Codigoempresa { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public string Apagado { get; set; }
        public string Cor { get; set; }
        public string TipoComboio { get; set; }
        public DateTime? MaximoAdiantadoIniciaFcv { get; set; }
        public int? CodigoLinhaOrigem { get; set; }
        public DateTime? VigenciaDe { get; set; }
        public DateTime? VigenciaAte { get; set; }
        public string Ativo { get; set; }
        public string Atualizado { get; set; }
        public DateTime? TempoIniciaFcvSegundoRt { get; set; }
        /// <summary>
        /// EF loads every mapped scalar column, so this array comes with each Linha entity query.
        /// Project it away when listing lines.
        /// </summary>
        public byte[] Screenshot { get; set; }
        public DateTime? DataUltimaAlteracao { get; set; }
        public string CriarItinerarioAutomatico { get; set; }
        public string CriarPontoOnibusAutomatico { get; set; }
        public string HomologarPontoOnibusAutomatico { get; set; }

        public virtual Empresa Empresa { get; set; }
        public virtual ICollection<LinhaEnlace> LinhasEnlaces { get; set; }
        public virtual ICollection<LinhaEntidade> LinhasEntidades { get; set; }
        public virtual ICollection<LinhaForma> LinhasFormas { get; set; }
        public virtual ICollection<LinhaTabela> LinhasTabelas { get; set; }
        public virtual ICollection<LinhaTerminal> LinhasTerminais { get; set; }
        public virtual ICollection<Rotograma> Rotogramas { get; set; }
    }
}
