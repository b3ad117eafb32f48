/*
 * Carries the selectable ItemSelecionavel options offered for each filter and reports whether any
 * filter has options.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Veiculos.ObjetoValor
{
    public class FiltrosDisponiveis
    {
        #region Propriedades

        public List<ItemSelecionavel> Linhas { get; set; }

        public List<ItemSelecionavel> LinhasOrigem { get; set; }

        public List<ItemSelecionavel> Operacoes { get; set; }
        public IEnumerable<ItemSelecionavel> Veiculos { get; set; }

        public IEnumerable<ItemSelecionavel> Tabelas { get; set; }

        public IEnumerable<ItemSelecionavel> Terminais { get; set; }

        public IEnumerable<ItemSelecionavel> StatusAlarmes { get; set; }

        public IEnumerable<ItemSelecionavel> TiposAlarmes { get; set; }

        public IEnumerable<ItemSelecionavel> Motoristas { get; set; }
        #endregion

        #region Auxiliares

        public bool ExisteFiltrosDisponiveis
        {
            get
            {
                // True when at least one of the listed collections is non-null and non-empty.
                // StatusAlarmes and TiposAlarmes are not part of this check, so options that exist
                // only there give false. Count() on the IEnumerable properties may enumerate a
                // deferred query.
                return
                (Linhas != null && Linhas.Count() > 0) ||
                (Operacoes != null && Operacoes.Count() > 0) ||
                (LinhasOrigem != null && LinhasOrigem.Count() > 0) ||
                (Veiculos != null && Veiculos.Count() > 0) ||
                (Tabelas != null && Tabelas.Count() > 0) ||
                (Terminais != null && Terminais.Count() > 0) ||
                (Motoristas != null && Motoristas.Count() > 0);
            }
        }

        #endregion
    }
}
