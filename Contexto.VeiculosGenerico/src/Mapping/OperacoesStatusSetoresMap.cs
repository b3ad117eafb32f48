/*
 * Maps the OperacoesStatusSetores entity onto the OPERACOES_STATUS_SETORES table under the schema
 * name Firebird, using the Entity Framework 6 fluent configuration API. The constructor records an
 * identity key, a 64-character limit on Descricao, a set of required one-character fixed-width
 * flag columns, and an explicit column name for every property. Nothing is applied when the object
 * is built; the rules take effect once an instance is added to a DbModelBuilder's configurations
 * while the model is created.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class OperacoesStatusSetoresMap : EntityTypeConfiguration<OperacoesStatusSetores>
    {
        /// <summary>
        /// Each Property(t =&gt; t.X) call returns the same configuration for that property, so
        /// facets set here and column names set further down are merged, and their order does not
        /// matter. Because Codigo is an identity, EF leaves it out of INSERT statements and reads
        /// the generated value back after SaveChanges.
        /// </summary>
        public OperacoesStatusSetoresMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Descricao is limited to 64 characters but is not marked IsRequired, so as a string
            // it stays nullable. EF validation rejects longer values before SaveChanges sends
            // them.
            this.Property(t => t.Descricao)
               .HasMaxLength(64);

            // IsRequired, IsFixedLength and HasMaxLength(1) together give a non-null, fixed-width
            // column of exactly one character. A null value fails validation on save. The same
            // three facets are repeated for each flag property below.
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

            // Only the three flags of the Fora group are constrained here. CorPeriodicoFora,
            // SomFora and TempoSomFora get column names only.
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

            // The Dentro group follows the same pattern as the Fora group. Its Cor, Som and Tempo
            // properties are left to conventions.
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
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoOperacao only receives a column name, and no relationship is configured for
            // it. It is therefore a plain scalar column with no foreign key in the model.
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACAO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.FinalizaSetor).HasColumnName("FINALIZA_SETOR");
            this.Property(t => t.IniciaColeta).HasColumnName("INICIA_COLETA");
            this.Property(t => t.Inoperante).HasColumnName("INOPERANTE");
            this.Property(t => t.Socorro).HasColumnName("SOCORRO");
            // Cor, Som and TempoSom have no facets, so their nullability and store type come from
            // the CLR property types by convention.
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
            // The property name NotificaStatus and the column name NOTIFICAR_STATUS differ. A
            // rename on either side must update this line.
            this.Property(t => t.NotificaStatus).HasColumnName("NOTIFICAR_STATUS");
            this.Property(t => t.Minerado).HasColumnName("MINERADO");
            this.Property(t => t.NivelStatus).HasColumnName("NIVEL_STATUS");

        }
    }
}
