using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhaTabelaJornadaTrocaVeiculo
    {
        public int Codigo { get; set; }
        public int CodigoLinha { get; set; }
        public int CodigoGrupo { get; set; }
        public string IdentificadorLinha { get; set; }
        public string IdentificadorTabela { get; set; }
        public string IdentificadorJornada { get; set; }
        public string DescricaoLinha { get; set; }
        /// <summary>
        /// Each weekday has a string flag, a nullable vehicle code and a Veiculo navigation. Keep
        /// the seven triples in step when adding or renaming a day.
        /// </summary>
        public string Segunda { get; set; }
        public string Terca { get; set; }
        public string Quarta { get; set; }
        public string Quinta { get; set; }
        public string Sexta { get; set; }
        public string Sabado { get; set; }
        public string Domingo { get; set; }
        public int? CodigoVeiculoSegunda { get; set; }
        public int? CodigoVeiculoTerca { get; set; }
        public int? CodigoVeiculoQuarta { get; set; }
        public int? CodigoVeiculoQuinta { get; set; }
        public int? CodigoVeiculoSexta { get; set; }
        public int? CodigoVeiculoSabado { get; set; }
        public int? CodigoVeiculoDomingo { get; set; }
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// Start and end times are strings, so ordering or arithmetic needs parsing first.
        /// Comparing them as text only orders correctly when the format is fixed-width.
        /// </summary>
        public string HoraInicioJornada { get; set; }
        public string HoraFimJornada { get; set; }

        public virtual Veiculo VeiculoSegunda { get; set; }
        public virtual Veiculo VeiculoTerca { get; set; }
        public virtual Veiculo VeiculoQuarta { get; set; }
        public virtual Veiculo VeiculoQuinta { get; set; }
        public virtual Veiculo VeiculoSexta { get; set; }
        public virtual Veiculo VeiculoSabado { get; set; }
        public virtual Veiculo VeiculoDomingo { get; set; }
    }
}
