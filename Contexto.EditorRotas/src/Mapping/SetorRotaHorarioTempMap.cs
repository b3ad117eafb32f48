/*
 * Entity Framework configuration for SetorRotaHorarioTemp on SETORES_ROTAS_HORARIOS_TEMP in the
 * Firebird schema. It mirrors SetorRotaHorarioMap column for column, but its required links point
 * to SetorRotaTemp and SetorRotaTrechoTemp through the _TEMP foreign key columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorRotaHorarioTempMap : EntityTypeConfiguration<SetorRotaHorarioTemp>
    {
        public SetorRotaHorarioTempMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("SETORES_ROTAS_HORARIOS_TEMP", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoRotaTemp).HasColumnName("CODIGOROTA_TEMP");
            // The property is spelled CodigoTrechoTmp while the column is CODIGOTRECHO_TEMP. The
            // relationship below uses this same property, so both places must change together.
            Property(t => t.CodigoTrechoTmp).HasColumnName("CODIGOTRECHO_TEMP");
            Property(t => t.DiaSemana).HasColumnName("DIA_SEMANA");
            Property(t => t.Hora).HasColumnName("HORA");
            Property(t => t.VelMedia).HasColumnName("VEL_MEDIA");

            // Relationships
            HasRequired(t => t.SetorRotaTemp)
                .WithMany(t => t.SetorRotaHorarioTemp)
                .HasForeignKey(d => d.CodigoRotaTemp);
            // The trecho link is required and inverse to SetorRotaTrechoTemp.SetorRotaHorarioTemp,
            // so a row cannot be saved without both temp parents.
            HasRequired(t => t.SetorRotaTrechoTemp)
                .WithMany(t => t.SetorRotaHorarioTemp)
                .HasForeignKey(d => d.CodigoTrechoTmp);

        }
    }
}
