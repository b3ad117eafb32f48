/*
 * Entity Framework configuration that maps SetorRotaHorario to SETORES_ROTAS_HORARIOS in the
 * Firebird schema, with an identity Codigo key. Each row ties one route (SetorRota, via
 * CodigoRota) and one trecho (SetorRotaTrecho, via CodigoTrecho) to a DiaSemana, a Hora and a
 * VelMedia. Both links are required and expose SetorRotaHorario collections on their parents.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorRotaHorarioMap : EntityTypeConfiguration<SetorRotaHorario>
    {
        public SetorRotaHorarioMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("SETORES_ROTAS_HORARIOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoRota).HasColumnName("CODIGOROTA");
            Property(t => t.CodigoTrecho).HasColumnName("CODIGOTRECHO");
            // DiaSemana and Hora are mapped only by name, and no range or format is enforced in
            // this configuration.
            Property(t => t.DiaSemana).HasColumnName("DIA_SEMANA");
            Property(t => t.Hora).HasColumnName("HORA");
            Property(t => t.VelMedia).HasColumnName("VEL_MEDIA");

            // Relationships
            HasRequired(t => t.SetorRota)
                .WithMany(t => t.SetorRotaHorario)
                .HasForeignKey(d => d.CodigoRota);
            // This is the second required link, so CodigoTrecho is non-nullable and must match an
            // existing SetorRotaTrecho.
            HasRequired(t => t.SetorRotaTrecho)
                .WithMany(t => t.SetorRotaHorario)
                .HasForeignKey(d => d.CodigoTrecho);

        }
    }
}
