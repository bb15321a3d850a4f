/*
 * Wraps a generator Message as an error on a whole sous-groupe: the message type fixes the
 * severity at construction, and Message reads the text from the stored message object each time it
 * is asked.
 */
using System;
using N4DS.Database.Properties;

namespace N4DS.Database.Errors {

    /// <summary>
    /// Represent an error raise by the generator of a <see cref="SousGroupe">SousGroupe</see>
    /// </summary>
    public sealed class ErrorSousGroupeGenerator : ErrorSousGroupe {

        public ErrorSousGroupeGenerator(SousGroupe ssgrp, Message error)
            : base(error.Type, ssgrp) {
            this.error = error;
        }

        public Message GeneratorError {
            get { return error; }
        }

        public override string Tool {
            get { return Resources.ErrorGenerator; }
        }

        public override string Message {
            get { return error.Text; }
        }

        private Message error;
    }
}
