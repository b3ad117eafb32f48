/*
 * Entity Framework configuration that binds the read model SetorRotaUsuario to
 * VIEW_SETORES_ROTAS_USUARIO in the Firebird schema. The view is treated as a table with
 * CodigoSetor as the key. It maps route and setor identifiers, status fields, kilometre totals at
 * route and setor level, efficiency figures and the user code, each to an explicit column name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class SetoresRotasUsuarioMap : EntityTypeConfiguration<SetorRotaUsuario>
    {
        public SetoresRotasUsuarioMap()
        {
            // EF needs a key for every entity. CodigoSetor is used here, so EF assumes it is
            // unique among the rows loaded by one context, and rows sharing it resolve to the same
            // tracked instance.
            HasKey(t => t.CodigoSetor);

            // None tells EF that the key is not generated by the database, so it is taken exactly
            // as read from the view.
            Property(t => t.CodigoSetor)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            ToTable("VIEW_SETORES_ROTAS_USUARIO", "Firebird");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.CodigoRota).HasColumnName("CODIGOROTA");
            Property(t => t.MacroSetor).HasColumnName("MACROSETOR");
            Property(t => t.Setor).HasColumnName("SETOR");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Rota).HasColumnName("ROTA");
            Property(t => t.DataAtivacao).HasColumnName("DATAATIVACAO");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.Geocode).HasColumnName("GEOCODE");
            Property(t => t.Etapa).HasColumnName("ETAPA");
            Property(t => t.QtdPacmans).HasColumnName("QTDPACMANS");
            Property(t => t.KmTotal).HasColumnName("KMTOTAL");
            Property(t => t.KmColeta).HasColumnName("KMCOLETA");
            Property(t => t.KmDeslocamento).HasColumnName("KMDESLOCAMENTO");
            Property(t => t.KmManual).HasColumnName("KMMANUAL");
            Property(t => t.KmTotalSetor).HasColumnName("KMTOTALSETOR");
            Property(t => t.KmColetaSetor).HasColumnName("KMCOLETASETOR");
            Property(t => t.KmDeslocamentoSetor).HasColumnName("KMDESLOCAMENTOSETOR");
            // Word order differs from the property here, because KmManualSetor maps to
            // KMSETORMANUAL rather than following the other KM...SETOR columns.
            Property(t => t.KmManualSetor).HasColumnName("KMSETORMANUAL");
            Property(t => t.AgendamentoGeocode).HasColumnName("AGENDAMENTOGEOCODE");
            // The plural property RotasTemp maps to the singular column ROTATEMP.
            Property(t => t.RotasTemp).HasColumnName("ROTATEMP");
            // CodigoUsuario is the column that queries can filter on to get one user's rows from
            // the view.
            Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            Property(t => t.EficienciaSetor).HasColumnName("EFICIENCIASETOR");
            Property(t => t.EficienciaOperacao).HasColumnName("EFICIENCIAOPERACAO");
            // This is the only column in the view written with an underscore.
            Property(t => t.RotaMobile).HasColumnName("ROTA_MOBILE");
        }
    }
}
