/*
 * Maps TurnoPainel entities to the TURNO_PAINEL table in the Firebird schema, keyed by an identity
 * CODIGO and carrying a presentation text and a description, with no relationships configured
 * here.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    public class TurnoPainelMap : EntityTypeConfiguration<TurnoPainel>
    {
        public TurnoPainelMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("TURNO_PAINEL", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.TextoApresentacao).HasColumnName("TEXTO_APRESENTACAO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
        }
    }
}
