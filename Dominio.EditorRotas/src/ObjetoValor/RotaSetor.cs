/*
 * Describes a route within a sector: its status and geocode status enums, activation data, clone
 * and temporary flags, current stage, and its segments in Trechos.
 */
#region using directives

using Dominio.EditorRotas.Enumeradores;
using System;
using System.Collections.Generic;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class RotaSetor
    {
        #region Properties

        public int Codigo { get; set; }

        public int CodigoSetor { get; set; }

        public string Apelido { get; set; }

        public string Descricao { get; set; }

        public StatusRota Status { get; set; }

        public StatusGeocode Geocode { get; set; }

        public bool RotasTemp { get; set; }

        public string Apagado { get; set; }

        public string Ativo { get; set; }

        public DateTime? DataAtivacao { get; set; }

        public string Estado { get; set; }

        public int? CodigoRotaAtiva { get; set; }

        public bool Clonada { get; set; }

        public int Etapa { get; set; }

        public IEnumerable<Trecho> Trechos { get; set; }

        #endregion
    }
}
