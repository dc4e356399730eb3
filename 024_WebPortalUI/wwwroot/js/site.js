// The web portal's site script, in plain JavaScript: a small $ with only the calls the pages and
// partials make (jQuery's names), modals (Bootstrap's names and events), form checks from the
// data-val attributes the tag helpers write, toastr messages, the posts to /api/wp2 and the
// plain tables filled from the list routes.
'use strict';

function Q(els_) { this.els = Array.prototype.slice.call(els_); }

function $(sel_) {
  return sel_ instanceof Q ? sel_ : new Q(typeof sel_ === 'string' ? document.querySelectorAll(sel_) : [sel_]);
}

Q.prototype = {
  on: function (evt_, fn_) { this.els.forEach((el) => el.addEventListener(evt_, function (e) { fn_.call(el, e); })); return this; },
  click: function (fn_) { return this.on('click', fn_); },
  find: function (sel_) { return new Q([].concat.apply([], this.els.map((el) => Array.from(el.querySelectorAll(sel_))))); },
  first: function () { return new Q(this.els.slice(0, 1)); },
  parents: function (sel_) { return new Q(this.els.map((el) => el.parentElement.closest(sel_)).filter((el) => el)); },
  remove: function () { this.els.forEach((el) => el.remove()); return this; },
  trigger: function (evt_) { this.els.forEach((el) => evt_ === 'focus' ? el.focus() : el.dispatchEvent(new Event(evt_))); return this; },
  valid: function () { return this.els.every(validateForm); },
  serializeJSON: function () { return serializeForm(this.els[0]); },
  modal: function (cmd_) {
    this.els.forEach((el) => {
      var show = cmd_ === 'show' || (cmd_ === 'toggle' && !el.classList.contains('show'));
      el.dispatchEvent(new Event(show ? 'show.bs.modal' : 'hide.bs.modal'));
      el.classList.toggle('show', show);
      el.dispatchEvent(new Event(show ? 'shown.bs.modal' : 'hidden.bs.modal'));
    });
    return this;
  },
};

// data-toggle="modal" data-target="#id" opens or closes a modal, as Bootstrap's markup does.
document.addEventListener('click', function (e) {
  var btn = e.target.closest('[data-toggle=modal]');
  if (btn) $(btn.getAttribute('data-target')).modal('toggle');
});

var toastr = {
  show: function (kind_, text_) {
    var box = document.getElementById('toasts'), t = document.createElement('div');
    t.className = 'toast toast-' + kind_;
    t.textContent = text_;
    box.appendChild(t);
    setTimeout(() => t.remove(), 8000);
  },
  success: function (text_) { toastr.show('success', text_); },
  error: function (text_) { toastr.show('error', text_); },
  clear: function () { document.getElementById('toasts').innerHTML = ''; },
};

// Unobtrusive rules: required, maxlength, regex and equalto, with the message in the span
// data-valmsg-for of the field.
function validateForm(form_) {
  var ok = true;
  Array.from(form_.querySelectorAll('input[data-val=true], select[data-val=true], textarea[data-val=true]')).forEach((el) => {
    var v = el.value, msg = '';
    var other = el.getAttribute('data-val-equalto-other');
    if (el.hasAttribute('data-val-required') && v.trim() === '' && !el.getAttribute('placeholder-as-value'))
      msg = el.getAttribute('data-val-required');
    else if (el.hasAttribute('data-val-maxlength') && v.length > +el.getAttribute('data-val-maxlength-max'))
      msg = el.getAttribute('data-val-maxlength');
    else if (el.hasAttribute('data-val-regex') && v !== '' && !new RegExp('^(?:' + el.getAttribute('data-val-regex-pattern') + ')$').test(v))
      msg = el.getAttribute('data-val-regex');
    else if (other && form_.elements[el.name.replace(/[^.]*$/, '') + other.replace('*.', '')].value !== v)
      msg = el.getAttribute('data-val-equalto');
    var span = form_.querySelector('[data-valmsg-for="' + el.name + '"]');
    if (span) span.textContent = msg === 'true' ? 'Required' : msg;
    ok = ok && !msg;
  });
  return ok;
}

function resetFormAndValidationState(form_) {
  $(form_).els.forEach((f) => {
    f.reset();
    f.querySelectorAll('[data-valmsg-for]').forEach((s) => s.textContent = '');
  });
}

// A form as an object: a name "A.b" goes to {A: {b: ...}}, a checkbox bound with asp-for is a
// bool (its hidden "false" twin is skipped), other checkboxes of one name make a list, and an
// empty field is left out (or given its placeholder when it has placeholder-as-value).
function serializeForm(form_) {
  var data = {}, seen = {};
  Array.from(form_.elements).forEach((el) => {
    if (!el.name || el.disabled || el.name === '__RequestVerificationToken' || seen[el.name] === 'checkbox') return;
    var v = el.value;
    if (el.type === 'checkbox') {
      if (el.value === 'true') { v = el.checked; seen[el.name] = 'checkbox'; }
      else if (!el.checked) return;
      else v = (getPath(data, el.name) || []).concat([v]);
    }
    else if (el.type === 'radio' && !el.checked) return;
    else if (el.multiple) v = Array.from(el.selectedOptions).map((o) => o.value);
    else if (v === '' && el.getAttribute('placeholder-as-value')) v = el.placeholder;
    if (v === '') return;
    setPath(data, el.name, v);
  });
  return data;
}

function getPath(obj_, name_) { return name_.split('.').reduce((o, k) => o && o[k], obj_); }

function setPath(obj_, name_, value_) {
  var keys = name_.split('.'), last = keys.pop();
  keys.reduce((o, k) => o[k] = o[k] || {}, obj_)[last] = value_;
}

// Puts an object's values into the form's fields of the same names.
function fillForm(form_, obj_) {
  Array.from(form_.elements).forEach((el) => {
    var v = el.name ? getPath(obj_, el.name) : undefined;
    if (v === undefined || v === null) return;
    if (el.type === 'checkbox') el.checked = !!v;
    else el.value = el.type === 'date' ? String(v).substring(0, 10) : v;
  });
}

// Posts data_ as JSON to /api/wp2/<url_> (or to url_ itself when it starts with "/" or "?", as a
// page handler does) with the antiforgery token; a problem answer is shown as an error.
function raw_AjaxPost(data_, url_, onSuccess_) {
  return ajax('POST', /^[\/?]/.test(url_) ? url_ : '/api/wp2/' + url_, data_).then(onSuccess_, () => undefined);
}

function ajax(method_, url_, data_) {
  var token = document.querySelector('input[name=__RequestVerificationToken]');
  return fetch(url_, {
    method: method_,
    headers: { 'Content-Type': 'application/json', 'RequestVerificationToken': token ? token.value : '' },
    body: data_ === undefined ? undefined : JSON.stringify(data_),
  }).then((r) => r.text().then((t) => {
    var body = /json/.test(r.headers.get('Content-Type')) ? JSON.parse(t) : t;
    if (r.ok) return body;
    toastr.error(body.detail || body.title || r.statusText);
    throw body;
  }));
}

// Loads a modal partial (GET, or POST with data_) into <div id="<id>Container">, runs its
// scripts and shows it; the promise gives the modal.
function loadModal(url_, id_, data_) {
  return ajax(data_ === undefined ? 'GET' : 'POST', url_, data_).then((html) => {
    $('#' + id_ + 'Container').remove();
    var box = document.createElement('div');
    box.id = id_ + 'Container';
    box.innerHTML = html;
    document.body.appendChild(box);
    box.querySelectorAll('script').forEach((old) => {
      var s = document.createElement('script');
      s.text = old.text;
      old.replaceWith(s);
    });
    return $('#' + id_).on('hidden.bs.modal', () => box.remove()).modal('show');
  });
}

// .NET date and time format strings (yyyy, MMM, MM, M, dd, d, HH, hh, mm, ss, tt) in JavaScript.
function formatDate(value_, format_) {
  if (!value_ || value_.startsWith('0001-')) return '';
  var d = new Date(value_), pad = (n) => ('0' + n).slice(-2);
  var parts = {
    yyyy: d.getFullYear(), MMM: d.toLocaleString('en-US', { month: 'short' }), MM: pad(d.getMonth() + 1), M: d.getMonth() + 1,
    dd: pad(d.getDate()), d: d.getDate(), HH: pad(d.getHours()), hh: pad(d.getHours() % 12 || 12), mm: pad(d.getMinutes()),
    ss: pad(d.getSeconds()), tt: d.getHours() < 12 ? 'AM' : 'PM',
  };
  return format_.replace(/yyyy|MMM|MM|M|dd|d|HH|hh|mm|ss|tt/g, (k) => parts[k]);
}

// A plain table filled from a list route: each <th data-field> names a row member (data-format
// "date" or "datetime" shows it in the system format), actions_(row) gives the last cell's HTML
// (and may add members to the row first). The rows come a page at a time, with Previous/Next
// under the table.
function Grid(table_, route_, req_, actions_) {
  this.table = document.querySelector(table_);
  this.route = route_;
  this.req = Object.assign({ skip: 0, take: 20 }, req_);
  this.actions = actions_;
  this.pager = document.createElement('div');
  this.pager.className = 'pager';
  this.table.after(this.pager);
  this.load();
}

Grid.prototype.load = function () {
  var fields = Array.from(this.table.querySelectorAll('th[data-field]'));
  return raw_AjaxPost(this.req, this.route, (page) => {
    this.rows = page.result;
    var body = this.table.tBodies[0];
    body.innerHTML = '';
    page.result.forEach((row) => {
      var tr = body.insertRow(), actions = this.actions ? this.actions(row) : null;
      fields.forEach((th) => {
        var v = row[th.dataset.field], f = th.dataset.format;
        tr.insertCell().textContent = f === 'date' ? formatDate(v, SystemDateFormat)
          : f === 'datetime' ? formatDate(v, SystemDateFormat + ' ' + SystemTimeFormat) : v == null ? '' : v;
      });
      if (actions !== null) tr.insertCell().innerHTML = actions;
    });
    var last = Math.min(this.req.skip + page.result.length, page.count);
    this.pager.innerHTML = `<span>${page.count ? this.req.skip + 1 : 0}-${last} of ${page.count}</span> `
      + '<button type="button" class="btn btn-sm">Previous</button> <button type="button" class="btn btn-sm">Next</button>';
    var [prev, next] = this.pager.querySelectorAll('button');
    prev.disabled = this.req.skip === 0;
    next.disabled = last >= page.count;
    prev.onclick = () => { this.req.skip -= this.req.take; this.load(); };
    next.onclick = () => { this.req.skip += this.req.take; this.load(); };
  });
};

Grid.prototype.row = function (btn_) { return this.rows[btn_.closest('tr').rowIndex - 1]; };
