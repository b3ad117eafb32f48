/*
 * Maps the SetorCumprimentoPacman entity onto SETORES_CUMPRIMENTO_PACMAN in the Firebird schema.
 * It sets the key, three one-character required flags and the column names. It also declares that
 * each row belongs to one SetorRotaPacman through CodigoPacman, which gives SetorRotaPacman a
 * CumprimentoPacmans collection of these rows.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Contexto.Setores.Mapping
{
    public class SetorCumprimentoPacmanMap : EntityTypeConfiguration<SetorCumprimentoPacman>
    {

        public SetorCumprimentoPacmanMap()
        {
            #region Firebird
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Cumprido, Inconformidade and Processado are each stored as a required fixed-width
            // single character.
            this.Property(t => t.Cumprido)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Inconformidade)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Processado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("SETORES_CUMPRIMENTO_PACMAN", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoCumprimento).HasColumnName("CODIGOCUMPRIMENTO");
            // CodigoPacman is more than a plain column. The HasRequired call below also uses it as
            // the foreign key, so its value must match an existing SetorRotaPacman key.
            this.Property(t => t.CodigoPacman).HasColumnName("CODIGOPACMAN");
            this.Property(t => t.Cumprido).HasColumnName("CUMPRIDO");
            this.Property(t => t.CodigoJustificativa).HasColumnName("CODIGOJUSTIFICATIVA");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.Inconformidade).HasColumnName("INCONFORMIDADE");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            this.Property(t => t.Processado).HasColumnName("PROCESSADO");
            this.Property(t => t.OrdemCumprido).HasColumnName("ORDEM_CUMPRIDO");
            this.Property(t => t.Trena).HasColumnName("TRENA");
            this.Property(t => t.TrenaDelta).HasColumnName("TRENA_DELTA");
            this.Property(t => t.TrenaDeltaAbs).HasColumnName("TRENA_DELTAABS");

            // The relationship is required, so CodigoPacman cannot be null. Loading
            // SetorRotaPacman.CumprimentoPacmans returns every row whose CodigoPacman equals that
            // entity's key.
            this.HasRequired<SetorRotaPacman>(t => t.SetorRotaPacman)
                .WithMany(d => d.CumprimentoPacmans)
                .HasForeignKey(d => d.CodigoPacman);
            #endregion
        }
    }
}
