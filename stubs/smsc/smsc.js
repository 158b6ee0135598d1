// SMSC stand-in for tests and local runs (not a product part): an SMPP 3.4 server on 127.0.0.1 over the npm package `smpp`.
// Accepts bind_transmitter only with the system id and password it was started with, answers submit_sm with a message id
// and writes each one as a JSON line to stdout (and to the record file, if given).
// Start: node smsc.js PORT SYSTEM_ID PASSWORD [RECORD_FILE]   (or env SMSC_PORT, SMSC_SYSTEM_ID, SMSC_PASSWORD, SMSC_RECORD_FILE)
'use strict';
const fs = require('fs');
const smpp = require('smpp');

const [port, systemId, password, recordFile] = [
  process.argv[2] || process.env.SMSC_PORT,
  process.argv[3] || process.env.SMSC_SYSTEM_ID,
  process.argv[4] || process.env.SMSC_PASSWORD,
  process.argv[5] || process.env.SMSC_RECORD_FILE
];
if (!port || !systemId || password === undefined) {
  console.error('usage: node smsc.js PORT SYSTEM_ID PASSWORD [RECORD_FILE]');
  process.exit(2);
}
let nextId = 1;

function record(entry) {
  const line = JSON.stringify(entry);
  console.log(line);
  if (recordFile) fs.appendFileSync(recordFile, line + '\n');
}

const server = smpp.createServer(session => {
  let bound = false;
  session.on('error', () => session.close());
  session.on('bind_transmitter', pdu => {
    const ok = pdu.system_id === systemId && pdu.password === password;
    session.send(pdu.response(ok ? {} : { command_status: smpp.ESME_RBINDFAIL }));
    if (ok) bound = true; else session.close();
  });
  for (const bind of ['bind_receiver', 'bind_transceiver']) {
    session.on(bind, pdu => { session.send(pdu.response({ command_status: smpp.ESME_RBINDFAIL })); session.close(); });
  }
  session.on('submit_sm', pdu => {
    if (!bound) return session.send(pdu.response({ command_status: smpp.ESME_RINVBNDSTS }));
    const messageId = String(nextId++);
    const sm = pdu.short_message || {};
    record({ event: 'submit_sm', destination: pdu.destination_addr, source: pdu.source_addr, text: sm.message !== undefined ? String(sm.message) : '',
      dataCoding: pdu.data_coding, udh: (sm.udh || []).map(u => u.toString('hex')), messageId });
    session.send(pdu.response({ message_id: messageId }));
  });
  session.on('enquire_link', pdu => session.send(pdu.response()));
  session.on('unbind', pdu => { session.send(pdu.response()); session.close(); });
});
server.listen(Number(port), '127.0.0.1', () => record({ event: 'listening', port: Number(port) }));
