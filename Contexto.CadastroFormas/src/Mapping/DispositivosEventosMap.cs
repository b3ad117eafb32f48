/*
 * Tells Entity Framework 6 how the DispositivosEventos entity maps to table DISPOSITIVOS_EVENTOS
 * in schema Firebird. The constructor declares the key, then the size and required rules, then the
 * column name of each property. Each Property call returns that property's own configuration, so
 * the order of these blocks does not change the model. The rules also feed DbContext validation,
 * which runs on SaveChanges by default, so a value that breaks them is rejected before any SQL is
 * sent.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class DispositivosEventosMap : EntityTypeConfiguration<DispositivosEventos>
    {
        /// <summary>
        /// The key is configured with DatabaseGeneratedOption.None, so the database does not
        /// generate Codigo. The caller must set it before adding a row, and a code already in the
        /// table collides with the primary key.
        /// </summary>
        public DispositivosEventosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.Descricao)
                .HasMaxLength(64);
            // Each one-character flag in this block is required and fixed width. Leaving one null
            // fails validation, and a longer string is rejected.
            this.Property(t => t.DispararAlarme)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.Inativo)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.Identificador)
                .HasMaxLength(10);
            this.Property(t => t.EventoConcatenado)
                .HasMaxLength(10);
            this.Property(t => t.VisivelPlanoViagemEventos)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.VisivelPlanoViagemPC)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.VisivelPlanoViagemRTS)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.VisivelPlanoViagemCES)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            this.Property(t => t.InstanciaExecucao)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            // Unlike the one-character flags, the event type takes up to three characters. A
            // two-character value stored in a fixed-width column comes back padded with a trailing
            // space.
            this.Property(t => t.TipoEvento)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(3);
            this.Property(t => t.MostrarVelocidadeAlarme)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("DISPOSITIVOS_EVENTOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoTipoDispositivo, Endereco and Posicao get only a column name here. Their
            // nullability and size therefore come from their property types alone.
            this.Property(t => t.CodigoTipoDispositivo).HasColumnName("CODIGOTIPODISPOSITIVO");
            this.Property(t => t.Endereco).HasColumnName("ENDERECO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Posicao).HasColumnName("POSICAO");
            this.Property(t => t.DispararAlarme).HasColumnName("DISPARAR_ALARME");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Inativo).HasColumnName("INATIVO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.EventoConcatenado).HasColumnName("EVENTO_CONCATENADO");
            this.Property(t => t.VisivelPlanoViagemEventos).HasColumnName("VISIVEL_PLANOVIAGEM_EVENTOS");
            this.Property(t => t.VisivelPlanoViagemPC).HasColumnName("VISIVEL_PLANOVIAGEM_PC");
            this.Property(t => t.VisivelPlanoViagemRTS).HasColumnName("VISIVEL_PLANOVIAGEM_RTS");
            this.Property(t => t.VisivelPlanoViagemCES).HasColumnName("VISIVEL_PLANOVIAGEM_CES");
            this.Property(t => t.InstanciaExecucao).HasColumnName("INSTANCIAEXECUCAO");
            this.Property(t => t.TipoEvento).HasColumnName("TIPOEVENTO");
            this.Property(t => t.MostrarVelocidadeAlarme).HasColumnName("MOSTRARVELOCIDADE_ALARME");
        }
    }
}
