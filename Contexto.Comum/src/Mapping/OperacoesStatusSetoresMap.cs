/*
 * Maps the OperacoesStatusSetores entity onto the OPERACOES_STATUS_SETORES table in the Firebird
 * schema using Entity Framework 6 fluent configuration. The constructor first sets facets: a
 * 64-character description and fifteen required single-character flag columns. It then binds every
 * property to an explicit upper-case column name and marks the key as database-generated. Each
 * call only adds settings to this configuration object, so their order inside the constructor does
 * not matter; they take effect when EF builds the model.
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class OperacoesStatusSetoresMap : EntityTypeConfiguration<OperacoesStatusSetores>
    {
        public OperacoesStatusSetoresMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Descricao gets a length cap but no IsRequired, so a null description is accepted,
            // while a 65-character value fails EF validation on SaveChanges before reaching the
            // database.
            this.Property(t => t.Descricao)
                .HasMaxLength(64);

            // Each flag is stored as a one-character fixed-length column (char rather than
            // varchar). IsRequired makes EF reject a null flag on save, and HasMaxLength(1)
            // rejects any longer value before the insert or update is sent.
            this.Property(t => t.FinalizaSetor)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.IniciaColeta)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Inoperante)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Socorro)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.MostraMsg)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.TocaSom)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // The same three settings repeat for the Fora and Dentro groups below. A new flag
            // column needs all three calls plus its HasColumnName line to behave like the existing
            // ones.
            this.Property(t => t.VerificaPeriodicoFora)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.MostraMsgFora)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.TocaSomFora)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.VerificaPeriodicoDentro)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.MostraMsgDentro)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.TocaSomDentro)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.IniciaSetor)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.NotificaStatus)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Minerado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

// Table & Column Mappings
            this.ToTable("OPERACOES_STATUS_SETORES", "Firebird");
            // Identity tells EF not to send CODIGO on insert and to read the database-generated
            // value back into Codigo after SaveChanges, so a value assigned in code before the
            // insert is ignored.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoOperacao, Cor, Som, TempoSom, NivelStatus and the similar Fora/Dentro
            // properties get only a column name here. Their column type, nullability and length
            // therefore follow EF conventions for their CLR types.
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACAO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.FinalizaSetor).HasColumnName("FINALIZA_SETOR");
            this.Property(t => t.IniciaColeta).HasColumnName("INICIA_COLETA");
            this.Property(t => t.Inoperante).HasColumnName("INOPERANTE");
            this.Property(t => t.Socorro).HasColumnName("SOCORRO");
            this.Property(t => t.Cor).HasColumnName("COR");
            this.Property(t => t.MostraMsg).HasColumnName("MOSTRA_MSG");
            this.Property(t => t.TocaSom).HasColumnName("TOCA_SOM");
            this.Property(t => t.Som).HasColumnName("SOM");
            this.Property(t => t.TempoSom).HasColumnName("TEMPO_SOM");
            this.Property(t => t.VerificaPeriodicoFora).HasColumnName("VERIFICA_PERIODICO_FORA");
            this.Property(t => t.CorPeriodicoFora).HasColumnName("COR_PERIODICO_FORA");
            this.Property(t => t.MostraMsgFora).HasColumnName("MOSTRA_MSG_FORA");
            this.Property(t => t.TocaSomFora).HasColumnName("TOCA_SOM_FORA");
            this.Property(t => t.SomFora).HasColumnName("SOM_FORA");
            this.Property(t => t.TempoSomFora).HasColumnName("TEMPO_SOM_FORA");
            this.Property(t => t.VerificaPeriodicoDentro).HasColumnName("VERIFICA_PERIODICO_DENTRO");
            this.Property(t => t.CorPeriodicoDentro).HasColumnName("COR_PERIODICO_DENTRO");
            this.Property(t => t.MostraMsgDentro).HasColumnName("MOSTRA_MSG_DENTRO");
            this.Property(t => t.TocaSomDentro).HasColumnName("TOCA_SOM_DENTRO");
            this.Property(t => t.SomDentro).HasColumnName("SOM_DENTRO");
            this.Property(t => t.TempoSomDentro).HasColumnName("TEMPO_SOM_DENTRO");
            this.Property(t => t.IniciaSetor).HasColumnName("INICIA_SETOR");
            // The column name differs from the property name (NOTIFICAR_STATUS versus
            // NotificaStatus), so renaming either side requires changing this line.
            this.Property(t => t.NotificaStatus).HasColumnName("NOTIFICAR_STATUS");
            this.Property(t => t.Minerado).HasColumnName("MINERADO");
            this.Property(t => t.NivelStatus).HasColumnName("NIVEL_STATUS");
        }
    }
}
