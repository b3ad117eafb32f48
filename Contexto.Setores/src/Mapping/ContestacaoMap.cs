/*
 * Maps Contestacao onto CONTESTACAO. The one configured relationship makes CodigoUsuario a
 * required link to the user exposed as Responsavel, and that user's Contestacao collection lists
 * the rows. The history map points back here through CodigoContestacao.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ContestacaoMap : EntityTypeConfiguration<Contestacao>
    {
        public ContestacaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONTESTACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoSetor is a plain column here, with no relationship configured for it.
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGO_SETOR");
            this.Property(t => t.DataCadastro).HasColumnName("DATA_CADASTRO");
            this.Property(t => t.StatusContestacao).HasColumnName("STATUS_CONTESTACAO");
            this.Property(t => t.DataColeta).HasColumnName("DATA_COLETA");
            // CodigoUsuario is the foreign key for the Responsavel navigation, not for a property
            // named Usuario.
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // The property name Pacmans differs from the column name PACMAN.
            this.Property(t => t.Pacmans).HasColumnName("PACMAN");

            // Relationships
            this.HasRequired(t => t.Responsavel)
                .WithMany(t => t.Contestacao)
                .HasForeignKey(d => d.CodigoUsuario);

        }
    }
}
