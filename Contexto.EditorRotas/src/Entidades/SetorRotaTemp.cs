/*
 * Entity classes for a route editor, mostly plain data holders. Each persisted route segment and
 * point has a "Temp" counterpart, and temporary sectors hold areas with coordinates plus temporary
 * routes. Objects are linked through virtual navigation properties and matching integer codes. The
 * only behaviour is the code mapping in SetorRotaTrecho.Tipo and the shallow copy made by
 * SetorRotaTrechoTemp.Clone. SetorRotaUsuario is a flat row with no navigations; its Date property
 * is marked NotMapped.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using InfraEstrutura.Geral;

#endregion

namespace Contexto.EditorRotas.Entidades
{
    /// <summary>
    /// Temporary route. It links to a Setor, to an optional SetorTemp, and to collections of
    /// temporary schedules, segments and points. Several state fields are strings, not booleans,
    /// and no values for them are defined here.
    /// </summary>
    public class SetorRotaTemp
    {
        public int Codigo { get; set; }
        public int CodigoSetor { get; set; }
        public string Descricao { get; set; }
        public string Apelido { get; set; }
        public string Apagado { get; set; }
        public string Estado { get; set; }
        public int? UltimoPonto { get; set; }
        public string ProcessandoGeocode { get; set; }
        public DateTime? AgendamentoGeocode { get; set; }
        public string AguardandoProcessamento { get; set; }
        public string PacmanSeletivo { get; set; }
        public int? CodigoRotaAtiva { get; set; }
        public int? CodigoNovaRota { get; set; }
        public string PacmansCriados { get; set; }
        /// <summary>
        /// Nullable, so a temporary route can exist without a temporary sector code.
        /// </summary>
        public int? CodigoSetorTemp { get; set; }

        public virtual Setor Setor { get; set; }
        public virtual SetorTemp SetorTemp { get; set; }
        public virtual ICollection<SetorRotaHorarioTemp> SetorRotaHorarioTemp { get; set; }
        public virtual ICollection<SetorRotaTrechoTemp> SetorRotaTrechoTemp { get; set; }

        public virtual ICollection<SetorRotaTrechoPontoTemp> SetorRotaTrechoPontoTemp { get; set; }
    }
    /// <summary>
    /// A point that carries both a segment code and a route code, each nullable. A point can
    /// therefore reference a route with no segment, or neither.
    /// </summary>
    public class SetorRotaTrechoPonto
    {
        public int Codigo { get; set; }
        public int? CodigoTrecho { get; set; }
        /// <summary>
        /// Coordinates are stored as nullable integers, not floating point. This class applies no
        /// scaling or conversion.
        /// </summary>
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? CodigoRota { get; set; }
        public int? Sequencia { get; set; }

        public virtual SetorRotaTrecho SetorRotaTrecho { get; set; }
        public virtual SetorRota SetorRota { get; set; }
    }
    public class SetorRotaTrecho
    {
        /// <summary>
        /// Backing field for Tipo. It is written only by that setter, so it holds the
        /// already-mapped value.
        /// </summary>
        private string _tipo;
        public int Codigo { get; set; }
        public int CodigoRota { get; set; }
        public int Sequencia { get; set; }
        public string Rua { get; set; }
        public string TransversalInicio { get; set; }
        public string TransversalFim { get; set; }
        public int? Distancia { get; set; }
        public int? PtInicio { get; set; }
        public int? PtFim { get; set; }
        public string PacmanAtivo { get; set; }
        public string Instrucao { get; set; }
        public string DentroSetor { get; set; }
        public int? CodigoInstrucao { get; set; }

        /// <summary>
        /// The setter translates short codes, so the getter never returns them: "c" becomes "DS",
        /// "m" becomes "DM", "d" becomes "DN". Matching is case-sensitive, so "C" is stored as is.
        /// Any other value, null included, is stored unchanged. Writing "DS" keeps "DS", so
        /// assigning the getter's result back to the property changes nothing.
        /// </summary>
        public string Tipo
        {
            get { return _tipo; }
            set
            {
                switch (value)
                {
                    case "c":
                        _tipo = "DS";
                        break;
                    case "m":
                        _tipo = "DM";
                        break;
                    case "d":
                        _tipo = "DN";
                        break;
                    default:
                        _tipo = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets nothing. Tipo and the navigation collections stay null until something assigns
        /// them.
        /// </summary>
        public SetorRotaTrecho()
        {
        }

        public virtual SetorRota SetorRota { get; set; }
        public virtual ICollection<SetorRotaHorario> SetorRotaHorario { get; set; }
        public virtual ICollection<SetorRotaTrechoPonto> SetorRotaTrechoPonto { get; set; }
    }
    /// <summary>
    /// Temporary point. Unlike SetorRotaTrechoPonto it has no segment reference and a non-nullable
    /// route code, so points belong only to the route.
    /// </summary>
    public class SetorRotaTrechoPontoTemp
    {
        public int Codigo { get; set; }
        public int CodigoRota { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? Sequencia { get; set; }

        public virtual SetorRotaTemp SetorRotaTemp { get; set; }
    }
    /// <summary>
    /// Temporary segment. Its Tipo is a plain property, so codes such as "c" are kept verbatim
    /// instead of being mapped as in SetorRotaTrecho.
    /// </summary>
    public class SetorRotaTrechoTemp : ICloneable
    {
        public int Codigo { get; set; }
        public int CodigoRota { get; set; }
        public string TransversalInicio { get; set; }
        public string TransversalFim { get; set; }
        public string Rua { get; set; }
        public string Tipo { get; set; }
        public int? Distancia { get; set; }
        public int? Sequencia { get; set; }
        public int? PtInicio { get; set; }
        public int? PtFim { get; set; }
        public string PossuiGeocode { get; set; }
        public int? CodigoImagem { get; set; }
        public string Instrucao { get; set; }
        public string PacmanAtivo { get; set; }
        public string DentroSetor { get; set; }
        public int? CodigoInstrucao { get; set; }


        public virtual SetorRotaTemp SetorRotaTemp { get; set; }
        public virtual ICollection<SetorRotaHorarioTemp> SetorRotaHorarioTemp { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone keeps the same Codigo and shares the
        /// same SetorRotaTemp object and the same SetorRotaHorarioTemp collection instance. Adding
        /// a schedule to the clone's collection therefore also shows up on the original. Callers
        /// must cast the returned object.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
    /// <summary>
    /// Flat row combining sector, route and user data, with no navigation properties to load.
    /// </summary>
    public class SetorRotaUsuario
    {
        public int CodigoSetor { get; set; }
        public int CodigoRota { get; set; }
        public string MacroSetor { get; set; }
        public string Setor { get; set; }
        public string Descricao { get; set; }
        public string Rota { get; set; }
        public DateTime? DataAtivacao { get; set; }
        public int Status { get; set; }
        public int Geocode { get; set; }
        public int Etapa { get; set; }
        public int QtdPacmans { get; set; }
        /// <summary>
        /// Route-level distances sit next to the matching Setor-suffixed totals. All are nullable,
        /// so a missing value stays distinct from zero.
        /// </summary>
        public long? KmTotal { get; set; }
        public long? KmColeta { get; set; }
        public long? KmDeslocamento { get; set; }
        public long? KmManual { get; set; }
        public long? KmTotalSetor { get; set; }
        public long? KmColetaSetor { get; set; }
        public long? KmDeslocamentoSetor { get; set; }
        public long? KmManualSetor { get; set; }
        public DateTime? AgendamentoGeocode { get; set; }
        public string RotasTemp { get; set; }
        public int CodigoUsuario { get; set; }
        public int EficienciaSetor { get; set; }
        public int EficienciaOperacao { get; set; }
        /// <summary>
        /// Data-annotation NotMapped keeps Date out of the database mapping. It is never loaded or
        /// saved and stays DateTime.MinValue unless code sets it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DateTime Date { get; set; }
        public string RotaMobile { get; set; }
        public int CodigoUsuarioAtivacao { get; set; }
        public string Usuario { get; set; }
    }
    /// <summary>
    /// Temporary sector that groups areas and routes. CodigoSetorAtivo is non-nullable, so every
    /// instance carries an active sector code.
    /// </summary>
    public class SetorTemp
    {
        public int Codigo { get; set; }
        public int CodigoSetorAtivo { get; set; }

        public virtual ICollection<SetorTempArea> Areas { get; set; }

        public virtual ICollection<SetorRotaTemp> Rotas { get; set; }
        public virtual Setor SetorAtivo { get; set; }
    }
    public class SetorTempArea
    {
        public int Codigo { get; set; }
        public int CodigoSetorTemp { get; set; }
        public string Descricao { get; set; }

        public virtual SetorTemp Setor { get; set; }

        /// <summary>
        /// Unlike the other navigation properties here it is not virtual, so a proxy subclass
        /// cannot override it.
        /// </summary>
        public ICollection<SetorTempAreaCoordenada> Coordenadas { get; set; }
    }
    /// <summary>
    /// Area vertex. Coordinates and sequence are non-nullable integers here, unlike the nullable
    /// ones on route points.
    /// </summary>
    public class SetorTempAreaCoordenada
    {
        public int Codigo { get; set; }
        public int CodigoAreaTemp { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public int Sequencia { get; set; }

        public virtual SetorTempArea Area { get; set; }
    }
    /// <summary>
    /// Holds only its key.
    /// </summary>
    public class Usuario
    {
        public int Codigo { get; set; }
    }
    /// <summary>
    /// Links a user to a group purely by codes, with no navigation properties.
    /// </summary>
    public class UsuarioGrupoSetor
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoGrupo { get; set; }
    }
    /// <summary>
    /// Vehicle row. Flags such as Apagado and Cadeirante are strings, and Tipo and Empresa are
    /// referenced only by integer codes.
    /// </summary>
    public class Veiculo
    {
        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public int CodigoTipo { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Cadeirante { get; set; }
        public string Descricao { get; set; }
        public string Placa { get; set; }
    }
}
