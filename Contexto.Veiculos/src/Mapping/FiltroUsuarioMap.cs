using Contexto.Veiculos.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps a user's saved filter to FILTROS_USUARIOS; every filter must belong to an existing
    /// user, since the Usuario relation is required.
    /// </summary>
    public class FiltroUsuarioMap : EntityTypeConfiguration<FiltroUsuario>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public FiltroUsuarioMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // The key comes from the database on insert, so new filters are saved without setting
            // Codigo.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Terminais);
            // These bare Property calls only register the members; with no facet set they keep the
            // default mapping, and their columns are named further down.
            this.Property(t => t.Linhas);
            this.Property(t => t.Veiculos);
            this.Property(t => t.Tabelas);
            this.Property(t => t.TiposAlarmes);
            this.Property(t => t.StatusFcv);
            this.Property(t => t.StatusAlarme);

            // Table & Column Mappings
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
            // LinhasOrigens, Motoristas, Operacoes and the FCV state members get columns below
            // without being listed above; mapping still works because a public property is mapped
            // by convention anyway.
            this.Property(t => t.DataHora).HasColumnName("DATA_HORA");
            this.Property(t => t.Motoristas).HasColumnName("MOTORISTAS");
            this.Property(t => t.Operacoes).HasColumnName("OPERACOES");
            this.Property(t => t.EstadosFCVAtiva).HasColumnName("ESTADOS_FCV_ATIVA");
            this.Property(t => t.EstadosFCVFinalizada).HasColumnName("ESTADOS_FCV_FINALIZADA");

            // Relationships
            this.HasRequired(t => t.Usuario)
                .WithMany(t => t.Filtros)
                .HasForeignKey(d => d.CodigoUsuario);

        }
    }
}
