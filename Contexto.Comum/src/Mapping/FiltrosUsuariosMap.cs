/*
 * Configures how Entity Framework stores FiltroUsuario, a per-user filter record, in table
 * FILTROS_USUARIOS under schema "Firebird": its key, the column name for each property and the
 * required link to its owning user. All the configuration runs in the constructor, so it only
 * takes effect once an instance is part of the model configuration when the model is built.
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class FiltrosUsuariosMap : EntityTypeConfiguration<FiltroUsuario>
    {
        public FiltrosUsuariosMap()
        {
            this.HasKey(t => t.Codigo);

            // The database fills Codigo on insert, so new rows are saved without a key value and
            // EF reads the generated value back after the insert.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // These bare Property calls add no length, required or type facets, so these members
            // only get the column names set further down.
            this.Property(t => t.Terminais);
            this.Property(t => t.Linhas);
            this.Property(t => t.Veiculos);
            this.Property(t => t.Tabelas);
            this.Property(t => t.TiposAlarmes);
            this.Property(t => t.StatusFcv);
            this.Property(t => t.StatusAlarme);

            this.ToTable("FILTROS_USUARIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.Terminais).HasColumnName("TERMINAIS");
            this.Property(t => t.Linhas).HasColumnName("LINHAS");
            this.Property(t => t.LinhasOrigens).HasColumnName("LINHAS_ORIGENS");
            this.Property(t => t.Veiculos).HasColumnName("VEICULOS");
            this.Property(t => t.Tabelas).HasColumnName("TABELAS");
            this.Property(t => t.TiposAlarmes).HasColumnName("TIPOS_ALARMES");
            this.Property(t => t.StatusFcv).HasColumnName("STATUS_FCV");
            this.Property(t => t.StatusAlarme).HasColumnName("STATUS_ALARME");
            this.Property(t => t.DataHora).HasColumnName("DATA_HORA");
            this.Property(t => t.Motoristas).HasColumnName("MOTORISTAS");
            this.Property(t => t.Operacoes).HasColumnName("OPERACOES");
            this.Property(t => t.EstadosFCVAtiva).HasColumnName("ESTADOS_FCV_ATIVA");
            this.Property(t => t.EstadosFCVFinalizada).HasColumnName("ESTADOS_FCV_FINALIZADA");
            this.Property(t => t.EstadosFCVInativa).HasColumnName("ESTADOS_FCV_INATIVA");

            // Each filter belongs to exactly one user, joined through CodigoUsuario, and appears
            // in that user's Filtros collection; because the link is required, a filter cannot be
            // saved without a user key.
            this.HasRequired(t => t.Usuario)
                .WithMany(t => t.Filtros)
                .HasForeignKey(d => d.CodigoUsuario);

        }
    }
}
