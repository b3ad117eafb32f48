using Contexto.RD.Entidades;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps one status type of an operation to OPERACOES_STATUS_SETORES, with its colour, message
    /// and sound settings for the general case and for positions outside and inside a sector.
    /// </summary>
    public class OperacoesStatusSetoresMap : EntityTypeConfiguration<OperacoesStatusSetores>
    {
         public OperacoesStatusSetoresMap()
         {
            // Primary Key 
            this.HasKey(t => t.Codigo);

            // Properties 
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Descricao).HasMaxLength(64); 
            // Each flag is a required single fixed-length character, so the column is padded
            // CHAR(1) and saving a null or empty value fails validation.
            this.Property(t => t.FinalizaSetor).IsRequired().HasMaxLength(1).IsFixedLength(); 
            this.Property(t => t.IniciaColeta).IsRequired().HasMaxLength(1).IsFixedLength(); 
            this.Property(t => t.Inoperante).IsRequired().HasMaxLength(1).IsFixedLength(); 
            this.Property(t => t.Socorro).IsRequired().HasMaxLength(1).IsFixedLength(); 
            this.Property(t => t.MostraMsg).IsRequired().HasMaxLength(1).IsFixedLength();
            this.Property(t => t.TocaSom).IsRequired().HasMaxLength(1).IsFixedLength();
            // The Fora group of settings applies outside a sector and the Dentro group inside one,
            // each with its own colour, message, sound and sound time.
            this.Property(t => t.VerificaPeriodicoFora).IsRequired().HasMaxLength(1).IsFixedLength();
            this.Property(t => t.MostraMsgFora).IsRequired().HasMaxLength(1).IsFixedLength();
            this.Property(t => t.TocaSomFora).IsRequired().HasMaxLength(1).IsFixedLength();
            this.Property(t => t.VerificaPeriodicoDentro).IsRequired().HasMaxLength(1).IsFixedLength();
            this.Property(t => t.MostraMsgDentro).IsRequired().HasMaxLength(1).IsFixedLength();
            this.Property(t => t.TocaSomDentro).IsRequired().HasMaxLength(1).IsFixedLength();
            this.Property(t => t.IniciaSetor).IsRequired().HasMaxLength(1).IsFixedLength();
            this.Property(t => t.NotificaStatus).IsRequired().HasMaxLength(1).IsFixedLength();
            this.Property(t => t.Minerado).IsRequired().HasMaxLength(1).IsFixedLength();

            // Table & Column Mappings
            this.ToTable("OPERACOES_STATUS_SETORES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACAO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.FinalizaSetor).HasColumnName("FINALIZA_SETOR");
            this.Property(t => t.IniciaColeta).HasColumnName("INICIA_COLETA");
            this.Property(t => t.Inoperante).HasColumnName("INOPERANTE");
            this.Property(t => t.Socorro).HasColumnName("SOCORRO");
            // Colour, sound and sound-time columns carry no length or required rule, so their
            // limits come from the table itself.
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
            // The property name and the column name differ here, NOTIFICAR_STATUS, so renaming
            // either side breaks the mapping.
            this.Property(t => t.NotificaStatus).HasColumnName("NOTIFICAR_STATUS"); 
            this.Property(t => t.Minerado).HasColumnName("MINERADO");
            this.Property(t => t.NivelStatus).HasColumnName("NIVEL_STATUS");
        }
    }
}
