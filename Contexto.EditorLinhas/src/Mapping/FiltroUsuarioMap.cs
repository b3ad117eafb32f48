using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps FiltroUsuario to FILTROS_USUARIOS. Each filter row belongs to exactly one user through
    /// CodigoUsuario.
    /// </summary>
    public class FiltroUsuarioMap : EntityTypeConfiguration<FiltroUsuario>
    {
        public FiltroUsuarioMap()
        {
            this.HasKey(t => t.Codigo);

            // The database generates Codigo, and a value set in code is not sent on insert.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Terminais);
            this.Property(t => t.Linhas);
            this.Property(t => t.Veiculos);
            this.Property(t => t.Tabelas);
            this.Property(t => t.TiposAlarmes);
            this.Property(t => t.StatusFcv);
            this.Property(t => t.StatusAlarme);

            this.ToTable("FILTROS_USUARIOS", "Firebird");
            // Column names are spelled out because they do not always follow the property names,
            // e.g. EstadosFCVAtiva is ESTADOS_FCV_ATIVA.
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

            // CodigoUsuario is non-nullable, and Usuario.Filtros lists the same rows.
            this.HasRequired(t => t.Usuario)
                .WithMany(t => t.Filtros)
                .HasForeignKey(d => d.CodigoUsuario);
        }
    }
}
