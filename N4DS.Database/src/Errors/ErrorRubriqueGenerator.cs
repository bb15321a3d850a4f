/*
 * Wraps a generator Message as an error on one rubrique: the message type sets the severity once,
 * at construction, while Message re-reads the stored message's text on each access, under the
 * generator tool name.
 */
using System;
using N4DS.Database.Properties;

namespace N4DS.Database.Errors {
    /// <summary>
    /// Represent an error raise by the generator in a <see cref="Rubrique">Rubrique</see>
    /// </summary>
    public sealed class ErrorRubriqueGenerator : ErrorRubrique {
        public ErrorRubriqueGenerator(Rubrique rub, Message error)
            :base(error.Type, rub) {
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
